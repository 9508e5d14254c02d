/*
 * Saves and restores the main window's layout through the user-preferences configuration.
 * Position, size and maximized state are written under fixed keys and read back under the same
 * keys. Status bar visibility is handled the same way. Each save reads the whole preferences
 * object, changes its values and stores it back in one call. Each restore falls back to defaults
 * when a key is missing or the configuration is invalid.
 */
using System.Drawing;
using System.Windows.Forms;

using Intuit.Ctg.Map;
using Intuit.Ctg.Map.UI.WinForm;
using Intuit.Ctg.Wte.Kernel;
using Intuit.Ctg.Wte.Kernel.Config;
using Intuit.Ctg.Wte.Service.Reporter;
using Intuit.Ctg.Wte.UseCase.Forms;
using Intuit.Ctg.Wte.UseCase.HomeBase;
using Intuit.Ctg.Wte.UseCase.Interview;
using Intuit.Ctg.Wte.UseCase.LiveCommunity;
using Intuit.Ctg.Wte.UseCase.TaxReturn;
using Intuit.Spc.Foundations.Primary.Config;
namespace TurboTax
{
    public partial class Main : System.Windows.Forms.Form
    {
        /// <summary>
        /// Records the window's normal-state bounds, plus whether it is maximized, so the next
        /// start can rebuild both.
        /// </summary>
        private void PersistPosition()
        {
            ISpcfConfiguration userPrefs = ConfigManager.GetConfiguration(ConfigConst.WntaPreferences);

            Point pos = this.DesktopLocation;
            Size size = this.DesktopBounds.Size;

            // When the window is maximized or minimized, its desktop bounds describe that state,
            // so the saved values come from RestoreBounds instead. Without this, a maximized
            // window would save the full screen size as its normal size.
            if (this.WindowState != FormWindowState.Normal)
            {
                pos = this.RestoreBounds.Location;
                size = this.RestoreBounds.Size;
            }

            userPrefs.SetInteger("TurboTax.App.MainWindow.LocationX", pos.X);
            userPrefs.SetInteger("TurboTax.App.MainWindow.LocationY", pos.Y);
            userPrefs.SetInteger("TurboTax.App.MainWindow.SizeWidth", size.Width);
            userPrefs.SetInteger("TurboTax.App.MainWindow.SizeHeight", size.Height);
            // A minimized window is saved as not maximized, so it comes back in the normal state.
            userPrefs.SetBoolean("TurboTax.App.MainWindow.MainWindowStateMaximized", (this.WindowState == FormWindowState.Maximized));

            // The Set calls only change the fetched object, so nothing is saved until it is stored
            // back here.
            ConfigManager.Instance.StoreConfiguration(ConfigConst.WntaPreferences, userPrefs);
        }

        private void RestorePosition()
        {
            // These defaults apply to any key that is missing. With maximized set to true, a first
            // start with no saved values opens maximized.
            int x = 0;
            int y = 0;
            int width = kDefaultWidth;
            int height = kDefaultHeight;
            bool maximized = true;

            // An invalid configuration is caught below, so the values read before the failure are
            // kept and the rest stay at their defaults.
            try
            {
                ISpcfImmutableConfiguration config = ConfigManager.GetConfiguration(ConfigConst.WntaPreferences);

                x = config.GetInteger("TurboTax.App.MainWindow.LocationX", x);
                y = config.GetInteger("TurboTax.App.MainWindow.LocationY", y);
                width = config.GetInteger("TurboTax.App.MainWindow.SizeWidth", width);
                height = config.GetInteger("TurboTax.App.MainWindow.SizeHeight", height);
                maximized = config.GetBoolean("TurboTax.App.MainWindow.MainWindowStateMaximized", maximized);
            }
            catch (SpcfConfigInvalidException)
            {
            }

            Point pos = new Point(x, y);
            Size size = new Size(width, height);
            // Both values are passed by reference and adjusted in place, so a layout saved on a
            // screen that is now absent still lands on a visible screen.
            FormUtilities.PositionWithinScreenBounds(ref pos, ref size);

            this.Location = pos;
            this.Size = size;
            if (maximized == true && this.WindowState != FormWindowState.Maximized)
            {
                // this needs to be between setting of size and making the window visible, otherwise
                // a window state change and possibly hwnd change is cause midway through startup.
                this.WindowState = FormWindowState.Maximized;
            }

        }

        /// <summary>
        /// Saves view related settings like status bar visiblity
        /// so that the same settings can be restored the next time
        /// application is started.
        /// </summary>
        private void PersistViewSettings()
        {
            // Reads the current preferences so that only the status bar key changes and the other
            // saved settings are kept.
            ISpcfConfiguration config = ConfigManager.GetConfiguration(ConfigConst.WntaPreferences);

            bool visibility = this.statusStrip.Visible;
            config.SetBoolean("TurboTax.App.ShowStatusBar", visibility);

            ConfigManager.Instance.StoreConfiguration(ConfigConst.WntaPreferences, config);
        }


        /// <summary>
        /// Restores view related settings such as status bar visibility
        /// that were saved when what was shutdown last time.
        /// </summary>
        private void RestoreViewSettings()
        {
            try
            {
                ISpcfConfiguration config = ConfigManager.GetConfiguration(ConfigConst.WntaPreferences);
                // If no value has been saved, the status bar is shown.
                this.statusStrip.Visible = ((ISpcfImmutableConfiguration)config).GetBoolean("TurboTax.App.ShowStatusBar", true);
            }
            catch (SpcfConfigInvalidException)
            {
            }

        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // components is null when the designer created no components, so it is only disposed
            // when it exists and disposing is true.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        #endregion // Windows Form Designer generated code

    } // Main
}
