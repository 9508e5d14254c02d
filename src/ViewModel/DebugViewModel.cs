using System.Windows;
using System.Windows.Controls;
using Intuit.Ctg.Map;
using Intuit.Ctg.Map.Base.Config;
using Intuit.Ctg.Wte.Kernel.Config;

namespace TurboTax.ViewModel
{
    /// <summary>
    /// View model of the main window's Debug menu.
    /// </summary>
    public class DebugViewModel
    {
        /// <summary>
        /// As the Debug menu opens, checks Release Debugging and Use Internal File Dialogs from their preferences.
        /// </summary>
        public void SubMenuOpened(object sender, RoutedEventArgs e)
        {
            MenuItem menu = sender as MenuItem;
            if (menu == null)
            {
                return;
            }

            IBaseConfiguration preferences = ConfigManager.GetConfiguration(ConfigConst.WntaPreferences);
            foreach (object item in menu.Items)
            {
                MenuItem menuItem = item as MenuItem;
                if (menuItem == null)
                {
                    continue;
                }

                switch (menuItem.Name)
                {
                    case "releaseDebuggingMenuItem":
                        menuItem.IsChecked = preferences.GetBoolean("TurboTax.App.TaxDebugging", false);
                        break;

                    case "internalFileDlgMenuItem":
                        menuItem.IsChecked = preferences.GetBoolean("TurboTax.App.UseInternalFileDialog", false);
                        break;
                }
            }
        }
    }
}
