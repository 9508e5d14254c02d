// Stand-in for the host's screen-share helper and notifications view model (not the real library).
using System.Windows.Forms;
using Intuit.Ctg.Map;

namespace Intuit.Ctg.Wte.Service.GlanceScreenShare.GlanceScreenShare
{
    /// <summary>Screen-share sessions; this build opens none.</summary>
    public class GlanceVisitorHelper
    {
        private static readonly GlanceVisitorHelper myInstance = new GlanceVisitorHelper();

        public static GlanceVisitorHelper Instance
        {
            get { return myInstance; }
        }

        /// <summary>Starting a session only tells the user that screen sharing is not available.</summary>
        public void StartGlanceSession()
        {
            ServiceAlert.Show("Screen sharing is not available in this build; no session was started.", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void EndGlanceSessionOnAppQuit()
        {
            Logger.Instance().Info("Screen share: no session to end at quit");
        }
    }
}

namespace Intuit.Ctg.Wte.Service.Notification.ViewModel
{
    /// <summary>Notifications popup view model.</summary>
    public class NotificationViewModel
    {
        private static readonly NotificationViewModel myInstance = new NotificationViewModel();

        public static NotificationViewModel Instance
        {
            get { return myInstance; }
        }

        /// <summary>True while the popup shows the list (not one notification); the stand-in logs the change.</summary>
        public bool ShowNotificationsListView
        {
            set { Logger.Instance().Info("Notifications: list view " + (value ? "shown" : "left")); }
        }
    }
}
