using System.Collections.Generic;
using Intuit.Ctg.Map;
using Intuit.Ctg.Wte.Service.GlanceScreenShare.GlanceScreenShare;

namespace TurboTax.ViewModel
{
    /// <summary>
    /// View model of the main window's Online menu.
    /// </summary>
    public class OnlineViewModel
    {
        /// <summary>
        /// Starts sharing the screen with a support agent; a start from the menu is counted as a menu click.
        /// </summary>
        public void ExecuteScreenShare(bool fromMenu)
        {
            if (fromMenu)
            {
                ApplicationUtils.SendMenuItemClickedMetrics(new Dictionary<string, string> { { "MenuName", "Screen Share" } });
            }

            GlanceVisitorHelper.Instance.StartGlanceSession();
        }
    }
}
