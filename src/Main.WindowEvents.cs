/*
 * Handles the main window's menu, resize and activation events, plus the prompt callbacks that
 * take a generic sender and EventArgs. Each preference toggle reads one boolean from the stored
 * preferences, inverts it and stores the whole configuration back. Resize and activation first
 * check the current display mode, then run the toolbar layout or activate the interview
 * controller. The alert, dialog and progress handlers check the type of their argument and return
 * null or do nothing when it does not match; the progress handler drives the status strip's prompt
 * label and progress bar.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Intuit.Ctg.Map;
using Intuit.Ctg.Map.UI;
using Intuit.Ctg.Map.UI.WinForm;
using Intuit.Ctg.Wte.Kernel.Config;
using Intuit.Ctg.Wte.Service.Delivery;
using Intuit.Ctg.Wte.Service.Forms;
using Intuit.Ctg.Wte.Service.Reporter;
using Intuit.Ctg.Wte.Service.TaxDataModel;
using Intuit.Ctg.Wte.UseCase;
using Intuit.Ctg.Wte.UseCase.Forms;
using Intuit.Ctg.Wte.UseCase.Interview;
using Intuit.Ctg.Wte.UseCase.TaxReturn;
using Intuit.Ctg.Wte.UseCase.HomeBase;
using Intuit.Ctg.Wte.UseCase.LiveCommunity;
using Intuit.Ctg.Wte.UseCase.Startup;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Intuit.Spc.Foundations.Primary.Config;
using Intuit.Spc.Foundations.Primary.Logging;

namespace TurboTax
{
    public partial class Main : Form
    {
        /// <summary>
        /// Signature of a catch-all handler that receives the sender and the exception;
        /// Main_UniversalUnhandledExpectionHandler matches it.
        /// </summary>
        internal delegate void UniversalUnhandledExpectionHandler(object sender, Exception exception);

        private enum ViewState
        {
            Interview,
            Forms,
            Split
        };

        private void releaseDebuggingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Flips the TaxDebugging flag; a missing key reads as false, so the first click stores
            // true.
            ISpcfConfiguration wntaPrefs = ConfigManager.GetConfiguration(ConfigConst.WntaPreferences);

            bool oldVal = wntaPrefs.GetBoolean(
                "TurboTax.App.TaxDebugging",
                false);

            wntaPrefs.SetBoolean(
                "TurboTax.App.TaxDebugging",
                !oldVal);

            // The flag is only persisted once the whole preferences object is stored back;
            // SetBoolean alone changes just the in-memory copy.
            ConfigManager.Instance.StoreConfiguration(ConfigConst.WntaPreferences, wntaPrefs);
        }

        private void liveCommunityToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The cast throws InvalidCastException if this handler is wired to anything other than
            // a ToolStripMenuItem.
            ToolStripMenuItem menuItem = ((ToolStripMenuItem) sender);
            // Uses the item's Checked state at click time: checked opens the community panel in
            // its workspace, unchecked closes it.
            if (menuItem.Checked)
            {
                this.myCommunityController.Open(this.myCommunityWorkspace);
            }
            else
            {
                this.myCommunityController.Close();
            }
        }

        #region public static void Main(string[] args)
        // The main *EVIL* generic exception catchall
        internal void Main_UniversalUnhandledExpectionHandler(Object sender, Exception exception)
        {
            // Forwards to the handler in Program, so every route that reports an unhandled
            // exception shares one implementation.
            Program.UniversalUnhandledExpectionHandlerImpl(sender, exception);
        }
        #endregion

        /// <summary>
        /// Hides toolbar items from the right-hand priority end as the heading panel narrows
        /// (banner first, then calculator, print and finally help), then places the refund monitor.
        /// Example: refund 200 + layout 150 gives fixed 350; with help, print and calculator 40
        /// each and banner 123, a width of 380 drops everything, 420 keeps help only, 450 keeps
        /// help and print, 500 drops only the banner, and 593 or more shows all.
        /// </summary>
        private void PositionToolbarControls()
        {
            Size panelSize = headingPanel.Size;
            Size refundMonitorPanelSize = myRefundMonitorPanel.Size;
            Size layoutPanelSize = viewControlsLayoutPanel.Size;
            Size calculatorButtonSize = buttonCalculator.Size;
            Size printButtonSize = buttonPrintCenter.Size;
            Size helpButtonSize = buttonHelpCenter.Size;
            Size bannerSize = productBanner.Size;

            int fixedControlsWidth = (refundMonitorPanelSize.Width + layoutPanelSize.Width);

            // Without a calculator its width counts as zero, so the third tier's bound equals the
            // second tier's. A width that fails the second test then also fails the third, and
            // that tier is never chosen.
            if (!myHasCalculatorButton) {
                calculatorButtonSize.Width = 0;
            }

            if (panelSize.Width < fixedControlsWidth + helpButtonSize.Width)
            {
                Console.WriteLine("++++ Panel Size: {0} - Dropping help, print, calc, banner", panelSize.Width);
                buttonHelpCenter.Visible = false;
                buttonPrintCenter.Visible = false;
                buttonCalculator.Visible = false;
                productBanner.Visible = false;
            }
            else if (panelSize.Width < fixedControlsWidth + helpButtonSize.Width + printButtonSize.Width)
            {
                Console.WriteLine("++++ Panel Size: {0} - Dropping print, calc, banner", panelSize.Width);
                buttonHelpCenter.Visible = true;
                buttonPrintCenter.Visible = false;
                buttonCalculator.Visible = false;
                productBanner.Visible = false;
            }
            else if (panelSize.Width < (fixedControlsWidth + helpButtonSize.Width + printButtonSize.Width + calculatorButtonSize.Width))
            {
                Console.WriteLine("++++ Panel Size: {0} - Dropping calc, banner", panelSize.Width);
                buttonHelpCenter.Visible = true;
                buttonPrintCenter.Visible = true;
                buttonCalculator.Visible = false;
                productBanner.Visible = false;
            }
            else if (panelSize.Width < (fixedControlsWidth + helpButtonSize.Width + printButtonSize.Width + calculatorButtonSize.Width + bannerSize.Width))
            {
                Console.WriteLine("++++ Panel Size: {0} - Dropping banner", panelSize.Width);
                buttonHelpCenter.Visible = true;
                buttonPrintCenter.Visible = true;
                // The calculator is only made visible when it exists; otherwise its current
                // visibility is left as it is.
                if (myHasCalculatorButton) {
                buttonCalculator.Visible = true;
                }
                productBanner.Visible = false;
            }
            else
            {
                Console.WriteLine("++++ Panel Size: {0} - Dropping NONE", panelSize.Width);
                buttonHelpCenter.Visible = true;
                buttonPrintCenter.Visible = true;
                if (myHasCalculatorButton) {
                buttonCalculator.Visible = true;
                }
                productBanner.Visible = true;
            }

            // With the banner at the left, the refund panel is centred in the gap between the
            // banner's right edge and the leftmost visible button.
            if (productBanner.Visible)
            {
                productBanner.Location = new Point(0, 0);
                Point refundPanelLocation = myRefundMonitorPanel.Location;
                Point printButtonLocation = buttonPrintCenter.Location;

                // The right edge starts at the print button and moves to the calculator if that
                // button is visible and further left.
                int right = printButtonLocation.X;

                if (buttonCalculator.Visible) {
                    Point calcButtonLocation = buttonCalculator.Location;

                    if (calcButtonLocation.X < right) {
                        Point calculatorButtonLocation = buttonCalculator.Location;
                        right = calculatorButtonLocation.X;
                    }
                }

                int left = productBanner.Location.X + productBanner.Size.Width + 1;

                int gapSize = right - left;

                // Integer division centres the panel. Example: banner width 123 gives left 124,
                // right 600 gives a gap of 476, and (476/2) - (200/2) = 138, so the panel's X
                // becomes 262. A gap smaller than the panel gives a negative padding, which pushes
                // the panel left of the banner's edge.
                int paddingSize = (gapSize / 2) - refundMonitorPanelSize.Width / 2;

                refundPanelLocation.X = left + paddingSize;

                myRefundMonitorPanel.Location = refundPanelLocation;
            }
            else
            {
                Point refundPanelLocation = myRefundMonitorPanel.Location;
                // Without a banner the refund panel sits at a fixed X of 10, and its Y is
                // unchanged.
                refundPanelLocation.X = 10;
                myRefundMonitorPanel.Location = refundPanelLocation;
            }
        }

        // event handlers 

        /// <summary> Main_Activated
        /// When the Main form becomes active, tell the InterviewUX to refresh and
        /// resize controls.
        /// </summary>
        private void Main_Activated(object sender, EventArgs e)
        {
            // Only the Interview and Integrated modes host the interview view, so the Forms mode
            // does not activate its controller.
            if (myTaxReturnDisplayMode == DisplayTaxReturnMode.InterviewMode || myTaxReturnDisplayMode == DisplayTaxReturnMode.InterviewFormsMode)
            {
                myInterviewController.Activate();
            }
        }

        private void Main_Resize(object sender, EventArgs e)
        {
            // The toolbar is laid out again only in the three modes listed; in any other mode a
            // resize leaves it unchanged.
            if (myTaxReturnDisplayMode == DisplayTaxReturnMode.InterviewMode || myTaxReturnDisplayMode == DisplayTaxReturnMode.FormsMode ||
                myTaxReturnDisplayMode == DisplayTaxReturnMode.InterviewFormsMode)
            {
                PositionToolbarControls();
            }
        }

        #region Command Controller Responder methods
        private void sortTableToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Edit commands go by name to whichever controller is current when the click happens,
            // together with the click's EventArgs; this form does no table work itself.
            myActiveCommandController.CurrentController.Execute("Intuit.Ctg.Map.Mediator.Commands.EditSortTable", e);
        }

        private void deleteTableRowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            myActiveCommandController.CurrentController.Execute("Intuit.Ctg.Map.Mediator.Commands.EditDeleteTableRow", e);
        }

        private void insertTableRowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            myActiveCommandController.CurrentController.Execute("Intuit.Ctg.Map.Mediator.Commands.EditInsertTableRow", e);
        }

        /// <summary>
        /// Use internal file dialog to open/save files
        /// </summary>
        private void useInternalFileDialogsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ISpcfConfiguration wntaPrefs = ConfigManager.GetConfiguration(ConfigConst.WntaPreferences);

            // A missing key reads as false, so the first click turns internal dialogs on.
            bool newUseInternalDialog = !wntaPrefs.GetBoolean(
                "TurboTax.App.UseInternalFileDialog", false);

            wntaPrefs.SetBoolean(
                "TurboTax.App.UseInternalFileDialog",
                newUseInternalDialog);

            ConfigManager.Instance.StoreConfiguration(ConfigConst.WntaPreferences, wntaPrefs);
            // The proxy's static flag is set after storing, so later open and save prompts use the
            // new choice without rereading the preferences.
            CommonDialogPromptProxy.UseInternalDialog = newUseInternalDialog;
        }

        #endregion

        private Object AlertPromptHandler(object sender, EventArgs args)
        {
            // Any other argument type is ignored, and null is returned to the caller.
            if (!(args is AlertEventArgs))
            {
                return null;
            }

            AlertEventArgs alertArgs = (AlertEventArgs) args;
            // An empty caption is replaced by the title attribute from the product configuration.
            // If that attribute is missing, the default string.Empty is used and the caption stays
            // empty.
            if (string.IsNullOrEmpty(alertArgs.Caption))
            {
                string productResources = ConfigManager.GetStringUsingXPath(
                    ConfigConst.WntaConfiguration, "Intuit.Ctg.Wte.UseCase.Startup.ProductResources", "//@title",
                    string.Empty);
                alertArgs.Caption = productResources;
            }
            // The user's answer is stored on the same args object, and that object is returned as
            // the handler's result.
            alertArgs.Result = AlertService.Instance.Show(alertArgs);
            return alertArgs;
        }

        private Object DialogPromptHandler(object sender, EventArgs args)
        {
            // The sender itself is the dialog; a sender that is not an IDialogPrompt produces null
            // instead of a modal window.
            IDialogPrompt dialog = sender as IDialogPrompt;
            if (dialog != null)
            {
                return dialog.ShowModal();
            }
            return null;
        }

        private void LegacyProgressIndicatorHandler(string prompt, int currentIncrement, int totalIncrement)
        {
            // Wraps the three-value callback in ProgressEventArgs tagged "legacy", so both
            // progress routes share one status-strip handler.
            ProgressIndicatorHandler(this, new ProgressEventArgs("legacy", prompt, currentIncrement, totalIncrement));
        }

        private void ProgressIndicatorHandler(object sender, EventArgs args)
        {
            if (!(args is ProgressEventArgs))
            {
                return;
            }

            ProgressEventArgs progress = (ProgressEventArgs) args;
            if (progress.Complete)
            {
                // On completion the label and bar are hidden and repainted before the text is
                // cleared.
                statusProgress.Visible = false;
                statusPrompt.Visible = false;
                statusStrip.Refresh();
                statusPrompt.Text = string.Empty;
            }
            else
            {
                string oldPrompt = statusPrompt.Text;
                // Newlines become spaces so a multi-line prompt fits the single-line status label,
                // and a trailing space is added.
                statusPrompt.Text = progress.Prompt.Replace("\n", " ") + " ";
                statusPrompt.Visible = true;
                try
                {
                    statusProgress.Maximum = progress.TotalIncrements;
                }
                catch (ArgumentOutOfRangeException aore)
                {
                    Logger.Instance().Error(aore);
                    // A total the progress bar rejects is logged, and the maximum falls back to 0.
                    statusProgress.Maximum = 0;
                }

                try
                {
                    statusProgress.Value = progress.CurrentIncrement;
                }
                catch (ArgumentOutOfRangeException aore)
                {
                    Logger.Instance().Error(aore);
                    // A current value outside the bar's range is logged and shown as 0. Example:
                    // total 10 with current 12 leaves the bar at 0.
                    statusProgress.Value = 0;
                }

                // The bar only appears once at least one increment is done, so a prompt at
                // increment 0 shows text alone.
                statusProgress.Visible = (progress.CurrentIncrement > 0);

                if (oldPrompt != statusPrompt.Text)
                {
                    // Repaint only when the text changed, which avoids refreshing the strip on
                    // every increment of the same prompt.
                    statusStrip.Refresh();
                }
            }
        }
    }
}
