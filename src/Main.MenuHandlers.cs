/*
 * Handles the main form's menus and toolbar. The "Opening" handlers run just before a drop-down
 * shows. They set each item's Checked, Enabled, Visible or Text from the current display mode, the
 * forms controller and the active command controller, and they identify items by their Tag string.
 * The click handlers take one of three routes: they run a named mediator command through
 * myActiveCommandController.CurrentController, call a controller or the eDelivery singleton
 * directly, or post a numeric command id to the AppManager singleton and trace it. Many clicks
 * call a display-mode setter such as SetUpInterviewMode before they act, so the mode change always
 * comes first. The View menu's topic entries are rebuilt on every opening and route back through
 * interviewTopicToolStripMenuItem_Click using the category name held in each Tag.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using Intuit.Ctg.Map;
using Intuit.Spc.Foundations.Primary.Config;
using Infragistics.Win.Misc;
using Intuit.Ctg.Map.Mediator;
using Intuit.Ctg.Wte.Service.Delivery;
using Intuit.Ctg.Wte.Service.Entitlement;
using Intuit.Ctg.Wte.Service.Forms;
using Intuit.Ctg.Wte.Service.Interview;
using Intuit.Ctg.Wte.Service.TaxDataModel;
using Intuit.Ctg.Wte.Kernel.Config;
using Intuit.Ctg.Wte.UseCase;
using Intuit.Ctg.Wte.UseCase.Forms;
using Intuit.Ctg.Wte.UseCase.HomeBase;
using Intuit.Ctg.Wte.UseCase.Interview;
using Intuit.Ctg.Wte.UseCase.LiveCommunity;
using Intuit.Ctg.Wte.UseCase.TaxReturn;

using Intuit.Ctg.Map.UI.WinForm;

using TurboTax.Properties;

namespace TurboTax
{
    /// <summary>
    /// TurboTax Main Form
    /// </summary>
    public partial class Main : Form
    {
        #region Eventhandling functions (Method)

        #region Menu Handlers

        /// <summary>
        /// Prepare the "View" Menu.
        /// We iterate through this menu and update the checked, enabled and visible state
        /// of its items. We use the tag of each menu-item to figure out which is what.
        /// </summary>
        private void viewMenuOpening(object sender, EventArgs e)
        {
            ToolStripDropDownItem menu = sender as ToolStripDropDownItem;

            // The handler can be attached to any drop-down, so a sender that is not a
            // ToolStripDropDownItem is simply ignored.
            if (menu == null)
            {
                return;
            }

            // Count is read again on every pass, so the loop sees the changes the
            // "viewInterviewTopics" case makes to this same collection; the entries appended there
            // are visited and run through the switch like any other item.
            for (int itemIndex = 0; itemIndex < menu.DropDownItems.Count; ++itemIndex)
            {
                // Separators and other entries that are not ToolStripMenuItem cast to null and are
                // skipped, as are items without a tag.
                var item = menu.DropDownItems[itemIndex] as ToolStripMenuItem;
                if (item != null && item.Tag != null)
                {
                    // Tags are compared as strings, so renaming a tag in the designer silently
                    // stops that item from being updated here.
                    switch (item.Tag.ToString())
                    {
                        // Each of the three display-mode items is checked only when
                        // myTaxReturnDisplayMode equals its own mode, so at most one of them shows
                        // a check at a time.
                        case "viewForms":
                        {
                            // Forms mode is selected.
                            item.Checked = myTaxReturnDisplayMode == DisplayTaxReturnMode.FormsMode;
                            break;
                        }
                        case "viewEasyStep":
                        {
                            // Easy Step mode is selected.
                            item.Checked = myTaxReturnDisplayMode == DisplayTaxReturnMode.InterviewMode;
                            break;
                        }
                        case "viewSplit":
                        {
                            // Easy Step/Forms mode is selected.
                            item.Checked = myTaxReturnDisplayMode == DisplayTaxReturnMode.InterviewFormsMode;
                            break;
                        }
                        case "viewStatusBar":
                        {                          
                            // This reads back the visibility that statusBarToolStripMenuItem_Click
                            // toggles, so the check matches the strip's real state each time the
                            // menu opens.
                            item.Checked = statusStrip.Visible;
                            break;
                        }
                        case "viewSmartWorksheets":
                        {
                            // The worksheet option can be changed only while forms mode is
                            // running, but even when disabled its check still shows the forms
                            // controller's current setting.
                            item.Enabled = myFormsModeRunning;
                            item.Checked = myFormsController.ShowCollapsibleWorksheets;
                            break;
                        }
                        case "viewInterviewTopics":
                        {
                            // Remove the previously added category/topics items and rebuild them.
                            while (menu.DropDownItems.Count > 1)
                            {
                                // Removing from the end leaves the first entry in place and
                                // empties everything after it, so entries from an earlier opening
                                // never pile up.
                                menu.DropDownItems.RemoveAt(menu.DropDownItems.Count - 1);
                            }
                            // Entries are numbered from 1 in the order the presenter lists its
                            // categories; the third category, for example, appears as "3. "
                            // followed by its name. Only the bare name goes into Tag, because that
                            // is what interviewTopicToolStripMenuItem_Click passes to
                            // ActivateTopic.
                            int i = 0;
                            TabPresenter tabPresenter = new TabPresenter();
                            foreach (OutlineItem cat in tabPresenter.Categories)
                            {
                                i++;
                                ToolStripItem mi = menu.DropDownItems.Add(i + ". " + cat.CategoryName);
                                mi.Tag = cat.CategoryName;
                                // Each new entry gets its own handler subscription; because the
                                // entries are recreated on every opening, subscriptions never
                                // accumulate on a reused item.
                                mi.Click += (new EventHandler(interviewTopicToolStripMenuItem_Click));
                            }
                            // The item carrying this tag is hidden; only the generated category
                            // entries are shown to the user.
                            item.Visible = false;
                            break;
                        }
                        case "liveCommunity":
                        {
                            // Show/Hide Community menu item based on state
                            if (myCommunityController == null)
                            {
                                // Without a community controller, the item's visibility and check
                                // are left exactly as they were.
                                break;
                            }

                            // The community item is offered only when the controller reports it
                            // available and the display is not forms-only; an available controller
                            // in split mode shows it, while forms mode hides it.
                            bool itemVisible = myCommunityController.IsAvailable &&
                                (myTaxReturnDisplayMode != DisplayTaxReturnMode.FormsMode);

                            item.Visible = itemVisible;
                            // Need to do this after setting .Visible.
                            if (itemVisible)
                            {
                                // The check is the inverse of the controller's IsClosed flag.
                                item.Checked = !myCommunityController.IsClosed;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Prepare the "Forms" Menu.
        /// We iterate through this menu and update the enabled state and text of its items
        /// according to the active form. We use the tag of each menu-item to figure out which
        /// is what.
        /// </summary>
        private void formsMenuOpening(object sender, EventArgs e)
        {
            ToolStripDropDownItem menu = sender as ToolStripDropDownItem;

            // The same sender guard as in viewMenuOpening applies.
            if (menu == null)
            {
                return;
            }

            for (int index = 0; index < menu.DropDownItems.Count; ++index)
            {
                ToolStripItem item = menu.DropDownItems[index];

                // Items without a tag are skipped, and nothing at all is updated when no forms
                // controller exists.
                if (item.Tag != null && myFormsController != null)
                {
                    // The active form name is read again for each item; a null or empty name means
                    // no form is active, which disables every form-dependent item below.
                    string formName = myFormsController.ActiveFormName;
                    bool formActive = !string.IsNullOrEmpty(formName);
                    switch (item.Tag.ToString())
                    {
                        case "formsRemove":
                        {
                            item.Enabled = formActive;
                            // The text is rebuilt on each opening from the UserPrompts format
                            // string with the active form name substituted; with no active form,
                            // string.Format fills the placeholder with an empty string.
                            item.Text = string.Format(UserPrompts.formsRemoveMenuText, formName);
                            break;
                        }
                        case "formsLinkField":
                        {
                            // Each command-backed item needs both an active form and a true
                            // CanExecute from whichever command controller is current. For most of
                            // these items, the click handlers further down execute the same
                            // command name.
                            item.Enabled = formActive && myActiveCommandController.CurrentController.CanExecute("Intuit.Ctg.Map.Mediator.Commands.FormsLink", null);
                            break;
                        }
                        case "formsQuickZoom":
                        {
                            item.Enabled = formActive && myActiveCommandController.CurrentController.CanExecute("Intuit.Ctg.Map.Mediator.Commands.FormsQuickZoom", null);
                            break;
                        }
                        case "formsSelectLine":
                        {
                            item.Enabled = formActive && myActiveCommandController.CurrentController.CanExecute("Intuit.Ctg.Map.Mediator.Commands.FormsSelectLine", null);
                            break;
                        }
                        case "formsErrors":
                        {
                            item.Enabled = formActive && myActiveCommandController.CurrentController.CanExecute("Intuit.Ctg.Map.Mediator.Commands.FormsErrors", null);
                            break;
                        }
                        case "formsFindNextError":
                        {
                            item.Enabled = formActive && myActiveCommandController.CurrentController.CanExecute("Intuit.Ctg.Map.Mediator.Commands.FormsNextError", null);
                            break;
                        }
                        case "formsFindPreviousError":
                        {
                            item.Enabled = formActive && myActiveCommandController.CurrentController.CanExecute("Intuit.Ctg.Map.Mediator.Commands.FormsPreviousError", null);
                            break;
                        }
                        case "formsGuideMe":
                        {
                            item.Enabled = formActive && myActiveCommandController.CurrentController.CanExecute("Intuit.Ctg.Map.Mediator.Commands.EasyStepGuideMe", null);
                            break;
                        }
                        default:
                        {
                            // Any other tag hands the whole menu to menuOpening with the same
                            // sender and arguments; this call happens once for each such tagged
                            // item in the loop.
                            menuOpening(sender, e);
                            break;
                        }
                    }
                }
            }
        }

        #region View Menu

        /// <summary>
        /// Display update options dialog.
        /// </summary>
        private void oneclickUpdatesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The eDelivery singleton runs the manual update with this form as owner; the
            // connection preferences and update history items use the same instance.
            eDelivery deliveryService = eDelivery.Instance;
            deliveryService.ManualUpdate(this);
        }

        /// <summary>
        /// Display connection preferences dialog.
        /// </summary>;
        private void connectionPreferencesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            eDelivery deliveryService = eDelivery.Instance;
            deliveryService.Preferences(this);
        }

        /// <summary>
        /// Display update history dialog.
        /// </summary>
        private void updateHistoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            eDelivery deliveryService = eDelivery.Instance;
            deliveryService.ViewUpdateHistory(this);
        }

        /// <summary>
        /// Remove import data handler
        /// </summary>
        private void removeImportData_Click(object sender, EventArgs e)
        {
            myTaxReturnController.ShowRemoveImportDataView();
        }

        /// <summary>
        /// Purchase another edition handler
        /// </summary>
        private void upgradeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A new UpgradeItem is built on every click and is handed to the purchase dialog only
            // when a target edition is found.
            UpgradeItem upgradeItem = new UpgradeItem();
            // Zero stands for "no upgrade target". Editions not listed in the switch,
            // HomeAndBusiness included, leave it at zero, and then the purchase dialog never
            // opens.
            VariantConst.EditionNames targetEdition = 0;
            VariantConst.EditionNames entitledEdition = EntitlementService.Instance.EntitledEdition;
            // Each listed entitled edition maps to exactly one target: Basic to Deluxe, Deluxe to
            // Premier and Premier to HomeAndBusiness.
            switch (entitledEdition)
            {
                case VariantConst.EditionNames.Basic:
                    targetEdition = VariantConst.EditionNames.Deluxe;
                    break;
                case VariantConst.EditionNames.Premier:
                    targetEdition = VariantConst.EditionNames.HomeAndBusiness;
                    break;
                case VariantConst.EditionNames.Deluxe:
                    targetEdition = VariantConst.EditionNames.Premier;
                    break;
            }
            if (targetEdition != 0)
            {
                upgradeItem.TargetUpgrade = targetEdition;
                EntitlementPresenter.InvokePurchaseDialog(upgradeItem);
            }
        }

        /// <summary>
        /// Show Tax Debug window.
        /// </summary>
        private void showTaxDebugWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IntuitTaxInterop.AppManager.Instance().ShowTaxDebugWindow();
        }

        /// <summary>
        /// Toggle whether or not Tax Debug window is allowed.
        /// </summary>
        /// 
        private void allowTaxDebugWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The item toggles its own check by hand. The new state is passed to
            // EnableTaxDebugWindow and also decides whether the window is shown; turning the
            // option off disables it without showing anything.
            allowTaxDebugWindowToolStripMenuItem.Checked = !allowTaxDebugWindowToolStripMenuItem.Checked;
            IntuitTaxInterop.AppManager.Instance().EnableTaxDebugWindow(allowTaxDebugWindowToolStripMenuItem.Checked);
            if (allowTaxDebugWindowToolStripMenuItem.Checked)
            {
                IntuitTaxInterop.AppManager.Instance().ShowTaxDebugWindow();
            }
        }
        #endregion
        #region Navigate

        /// <summary>
        /// Open the Topic List dialog.
        /// </summary>
        private void topicListToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The topic list is opened by the interview controller, whatever the current display
            // mode.
            myInterviewController.ShowTopicList();
        }

        /// <summary>
        /// Open Order Summary dialog.
        /// </summary>
        private void orderSummaryToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            EntitlementPresenter.InvokeOrderHistoryDialog();
        }

        /// <summary>
        /// Import menu item
        /// </summary>
        private void importMenuItem_Click(object sender, EventArgs e)
        {
            // Import is forwarded only when the product configuration's "Edition" value is exactly
            // "SmallBusiness"; for any other value the click does nothing.
            ISpcfConfiguration appConfig = ConfigManager.GetConfiguration(ConfigConst.ProductAttributes);
            string appEdition = appConfig.GetString("Edition");
            if (appEdition == "SmallBusiness")
            {
                // The id is posted to the AppManager singleton and the post is traced; this
                // handler neither waits for nor checks any result.
                IntuitTaxInterop.AppManager.Instance().PostCommandMessage(22300u);
                Logger.Instance().Trace("importMenuItem_Click Posted Command Message");
            }
        }

        /// <summary>
        /// Import From Accounting Software menu item
        /// </summary>
        private void fromAccountingSoftwareToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The display switches to interview mode before the command id is posted; the three
            // import handlers below keep this same order, each with its own id.
            SetUpInterviewMode();
            IntuitTaxInterop.AppManager.Instance().PostCommandMessage(22526u);
            Logger.Instance().Trace("fromAccountingSoftwareToolStripMenuItem_Click Posted Command Message");
        }

        /// <summary>
        /// Import From Financial Partner menu item
        /// </summary>
        private void fromFinancialPartnerToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetUpInterviewMode();
            IntuitTaxInterop.AppManager.Instance().PostCommandMessage(22527u);
            Logger.Instance().Trace("fromFinancialPartnerToolStripMenuItem_Click Posted Command Message");
        }

        /// <summary>
        /// Import From Xpress Deductible Online menu item
        /// </summary>
        private void fromItsDeductibleOnlineToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetUpInterviewMode();
            IntuitTaxInterop.AppManager.Instance().PostCommandMessage(22528u);
            Logger.Instance().Trace("fromItsDeductibleOnlineToolStripMenuItem_Click Posted Command Message");
        }

        /// <summary>
        /// Import From TurboTax Estimated Taxes
        /// </summary>
        private void fromTurboTaxEstimatedTaxesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetUpInterviewMode();
            IntuitTaxInterop.AppManager.Instance().PostCommandMessage(10055u);
            Logger.Instance().Trace("fromTurboTaxEstimatedTaxesToolStripMenuItem_Click Posted Command Message");
        }

        /// <summary>
        /// Select a Line menu item
        /// </summary>
        private void selectLineToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // This runs the same FormsSelectLine command whose CanExecute result formsMenuOpening
            // uses for the select-line item.
            myActiveCommandController.CurrentController.Execute("Intuit.Ctg.Map.Mediator.Commands.FormsSelectLine", null);
        }

        #endregion
        #region Forms

        /// <summary>
        /// Display errors for the active form.
        /// </summary>
        private void formErrorsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Errors are shown only while forms mode is running; clicks at other times are dropped
            // without feedback.
            if (!myFormsModeRunning)
            {
                return;
            }
            myFormsController.ShowFormErrors();
        }

        /// <summary>
        /// Find Next Error menu item
        /// </summary>
        private void findNextErrorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Next and previous error run mediator commands on whichever controller is current,
            // rather than calling the forms controller.
            myActiveCommandController.CurrentController.Execute("Intuit.Ctg.Map.Mediator.Commands.FormsNextError", null);
        }

        /// <summary>
        /// Find Previous Error menu item
        /// </summary>
        private void findPreviousErrorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            myActiveCommandController.CurrentController.Execute("Intuit.Ctg.Map.Mediator.Commands.FormsPreviousError", null);
        }

        /// <summary>
        /// Quick Zoom menu item
        /// </summary>
        private void quickZoomToolStripMenuItem_Click(object sender, EventArgs e)
        {
            myActiveCommandController.CurrentController.Execute("Intuit.Ctg.Map.Mediator.Commands.FormsQuickZoom", null);
        }

        /// <summary>
        /// Link Field menu item
        /// </summary>
        private void linkFieldToolStripMenuItem_Click(object sender, EventArgs e)
        {
            myActiveCommandController.CurrentController.Execute("Intuit.Ctg.Map.Mediator.Commands.FormsLink", null);
        }

        /// <summary>
        /// Remove Active Form
        /// </summary>
        private void removeFormToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The remove acts on the form the forms controller currently treats as active.
            myFormsController.RemoveForm();
        }

        #endregion
        #region Tool Bar Level
        #region ViewChange Handles
        /// <summary>
        /// Handling for menu/toolbar changing display modes
        /// </summary>
        private void viewChangeToolStripMenuItem_Click(object sender, System.EventArgs e)
        {
            // Mode changes are ignored until a tax return is open. The sender is matched by
            // reference against the three view menu items, so any other sender does nothing.
            if (myTaxReturnController.ActiveTaxReturn != null)
            {
                if (formsViewToolStripMenuItem == sender)
                {
                    SetUpFormsDisplayMode();
                }
                else if (easyStepViewToolStripMenuItem == sender)
                {
                    SetUpInterviewMode();
                }
                else if (splitViewToolStripMenuItem == sender)
                {
                    SetUpInterviewFormsDisplayMode();
                }
            }
        }

        /// <summary>
        /// The mode switches only when the check box reads unchecked at click time, so clicking the
        /// mode that is already checked does nothing here. The AfterCheckStateChanged handlers
        /// further down refresh the view settings separately.
        /// </summary>
        private void interviewModeCheck_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (!interviewModeCheck.Checked)
            {
                SetUpInterviewMode();
            }
        }

        /// <summary>
        /// Follows the same pattern as the interview check box, for forms-only display.
        /// </summary>
        private void formsModeCheck_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (!formsModeCheck.Checked)
            {
                SetUpFormsDisplayMode();
            }
        }

        /// <summary>
        /// Follows the same pattern, for the combined interview and forms display.
        /// </summary>
        private void interviewFormsModeCheck_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (!interviewFormsModeCheck.Checked)
            {
                SetUpInterviewFormsDisplayMode();
            }
        }
        #endregion

        #region Help/Utility

        /// <summary>
        /// TurboTax Web Site menu item
        /// </summary>
        private void turboTaxWebSiteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ISpcfConfiguration config = ConfigManager.GetConfiguration(ConfigConst.UrlLookup);
            // The address comes from the URL lookup configuration with an empty default, so a
            // missing key leaves url empty and no browser is started.
            string url = config.GetString("Online.WebSite", string.Empty);

            if(url != null && url.Length > 0)
            {
                try
                {
                    // Process.Start is given the address itself and relies on shell execution to
                    // open it in the default handler.
                    Process.Start(url);
                } 
                catch (Exception ex)
                {
                    // A launch failure is logged along with its exception and then swallowed, so
                    // this click never throws.
                    Logger.Instance().Error("Failed to Launch Browser Window: ");
                    Logger.Instance().Error(ex);
                }
            }
        }

        /// <summary>
        /// Internet Connection Setup menu item
        /// </summary>
        /// 
        private void internetConnectionSetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // These help and utility ids are posted without any display-mode change, unlike the
            // import, final review and first two filing handlers, which call SetUpInterviewMode
            // first.
            IntuitTaxInterop.AppManager.Instance().PostCommandMessage(11400u);
            Logger.Instance().Trace("internetConnectionSetupToolStripMenuItem_Click Posted Command Message");
        }

        /// <summary>
        /// Save to PDF menu item
        /// </summary>
        private void saveToPDFMenuItem_Click(object sender, EventArgs e)
        {
            IntuitTaxInterop.AppManager.Instance().PostCommandMessage(20032u);
            Logger.Instance().Trace("saveToPDFMenuItem_Click Posted Command Message");
        }

        /// <summary>
        /// Status Bar menu item
        /// </summary>
        private void statusBarToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // viewMenuOpening reads this visibility back into the item's check the next time the
            // View menu opens.
            statusStrip.Visible = !statusStrip.Visible;
        }

        /// <summary>
        /// CollapsibleWorksheet menu item
        /// </summary>
        private void smartWorksheetsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This flips the forms controller's setting; viewMenuOpening enables the item only
            // while forms mode is running and shows this value as its check.
            myFormsController.ShowCollapsibleWorksheets = !myFormsController.ShowCollapsibleWorksheets;
        }

        /// <summary>
        /// Calculator menu item
        /// </summary>
        private void calculatorToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The calculator is opened through the forms controller, without checking whether
            // forms mode is running.
            myFormsController.ShowCalculator();
        }

        #endregion

        #region Final Review

        /// <summary>
        /// Final Review handler.
        /// </summary>
        private void finalReviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Final review switches to interview mode before posting its command id, in the same
            // order as the import handlers.
            SetUpInterviewMode();
            IntuitTaxInterop.AppManager.Instance().PostCommandMessage(10021u);
            Logger.Instance().Trace("finalReviewToolStripMenuItem_Click Posted Command Message");
        }

        #endregion

        #region Custom Menu Items
        /// <summary>
        /// Guide Me menu item
        /// </summary>
        private void guideMeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Execute's result decides whether the display changes; when the command did not run,
            // the current mode is kept.
            bool guideMeExecuted = myActiveCommandController.CurrentController.Execute("Intuit.Ctg.Map.Mediator.Commands.EasyStepGuideMe", null);
            if (guideMeExecuted)
            {
                // When the command ran, the split display is restored only if
                // myRestoreInterviewDisplayMode holds InterviewFormsMode; any other stored value,
                // forms mode included, leads to interview-only display.
                if (myRestoreInterviewDisplayMode == DisplayTaxReturnMode.InterviewFormsMode)
                {
                    SetUpInterviewFormsDisplayMode();
                }
                else
                {
                    SetUpInterviewMode();
                }
            }
        }

        /// <summary>
        /// Click perform action handler for interview topics in view menu
        /// </summary>
        /// <param name="sender">menu item the event happened for</param>
        /// <param name="e">click event arguments</param>
        private void interviewTopicToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The sender is one of the numbered entries built in viewMenuOpening, so its Tag holds
            // a category name; a sender that is not a ToolStripItem is ignored.
            ToolStripItem mi = sender as ToolStripItem;
            if (mi != null)
            {
                var tabPresenter = new TabPresenter();
                // The tag is cast directly to string, so this handler expects only the string tags
                // set when the entries were built. The topic is activated before
                // SetUpInterviewMode runs.
                tabPresenter.ActivateTopic((string)mi.Tag, true);
                SetUpInterviewMode();
            }
        }

        #endregion

        #endregion
        #endregion
        #region Electronic Delivery
        /// <summary>
        /// File Electronically menu item
        /// </summary>
        private void fileElectronicallyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Filing electronically and checking status both switch to interview mode before
            // posting. The print, history, service message and alternate status handlers below
            // post without a mode change.
            SetUpInterviewMode();
            IntuitTaxInterop.AppManager.Instance().PostCommandMessage(12081u);
            Logger.Instance().Trace("fileElectronicallyToolStripMenuItem_Click Posted Command Message");
        }

        /// <summary>
        /// Check Electronic Filing Status menu item
        /// </summary>
        private void checkElectronicFilingStatusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SetUpInterviewMode();
            IntuitTaxInterop.AppManager.Instance().PostCommandMessage(12082u);
            Logger.Instance().Trace("checkElectronicFilingStatusToolStripMenuItem_Click Posted Command Message");
        }

        /// <summary>
        /// Print Electronic Filing Forms menu item
        /// </summary>
        private void printElectronicFilingFormsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IntuitTaxInterop.AppManager.Instance().PostCommandMessage(12088u);
            Logger.Instance().Trace("printElectronicFilingFormsToolStripMenuItem_Click Posted Command Message");
        }

        /// <summary>
        /// Print Electronic Filing Postmark menu item
        /// </summary>
        private void printElectronicFilingPostmarkToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IntuitTaxInterop.AppManager.Instance().PostCommandMessage(12089u);
            Logger.Instance().Trace("printElectronicFilingPostmarkToolStripMenuItem_Click Posted Message");
        }

        /// <summary>
        /// Show Electronic Filing Status History menu item
        /// </summary>
        private void showElectronicFilingStatusHistoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IntuitTaxInterop.AppManager.Instance().PostCommandMessage(12091u);
            Logger.Instance().Trace("showElectronicFilingStatusHistoryToolStripMenuItem_Click Posted Command Message");
        }

        /// <summary>
        /// Show Electronic Filing Customer Service Messages menu item
        /// </summary>
        private void showElectronicFilingCustomerServiceMessagesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IntuitTaxInterop.AppManager.Instance().PostCommandMessage(12090u);
            Logger.Instance().Trace("showElectronicFilingCustomerServiceMessagesToolStripMenuItem_Click Posted Command Message");
        }

        /// <summary>
        /// Alternate Electronic Filing Status menu item
        /// </summary>
        private void alternateElectronicFilingStatusToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IntuitTaxInterop.AppManager.Instance().PostCommandMessage(12092u);
            Logger.Instance().Trace("alternateElectronicFilingStatusToolStripMenuItem_Click Posted Command Message");
        }

        /// <summary>
        /// Forward drop down menu events to Electronic Filing Use Case Controller.
        /// </summary>
        private void electronicFilingMenu_DropDownOpening(object sender, EventArgs e)
        {
            ToolStripDropDownItem menu = sender as ToolStripDropDownItem;

            // The same sender guard as the other opening handlers applies.
            if (menu == null)
            {
                return;
            }

            for (int index = 0; index < menu.DropDownItems.Count; ++index)
            {
                ToolStripItem mi = menu.DropDownItems[index];
                // Every item, tagged or not, is wrapped in a ToolStripMenuItemProxy. That proxy is
                // what the interview controller receives along with the filing command name, and
                // the forms-mode branches below also disable items through it.
                ToolStripMenuItemProxy item = new ToolStripMenuItemProxy(mi);
                if (mi.Tag != null)
                {
                    switch (mi.Tag.ToString())
                    {
                        // File, check status and print postmark are handed to the controller in
                        // every display mode.
                        case "efCmdFile":
                        {
                            myInterviewController.CanExecuteFilingCommand("Intuit.Ctg.Wte.Service.Filing.FilingCommands.FilingElectronically", item);
                            break;
                        }
                        case "efCmdCheckStatus":
                        {
                            myInterviewController.CanExecuteFilingCommand("Intuit.Ctg.Wte.Service.Filing.FilingCommands.CheckElectronicStatus", item);
                            break;
                        }
                        case "efCmdPrintForms":
                        {
                            // Four items (print forms, status history, service messages and
                            // alternative status) are checked by the controller only in interview
                            // or split display; in forms-only display they are disabled through
                            // the proxy without asking the controller.
                            if (myTaxReturnDisplayMode == DisplayTaxReturnMode.InterviewMode || myTaxReturnDisplayMode == DisplayTaxReturnMode.InterviewFormsMode)
                            {
                                myInterviewController.CanExecuteFilingCommand("Intuit.Ctg.Wte.Service.Filing.FilingCommands.PrintElectronicPaperwork", item);
                            }
                            else
                            {
                                item.Enabled = false;
                            }
                            break;
                        }
                        case "efCmdPrintPostmark":
                        {
                            myInterviewController.CanExecuteFilingCommand("Intuit.Ctg.Wte.Service.Filing.FilingCommands.PrintElectronicPostmark", item);
                            break;
                        }
                        case "efCmdShowStatusHistory":
                        {
                            if (myTaxReturnDisplayMode == DisplayTaxReturnMode.InterviewMode || myTaxReturnDisplayMode == DisplayTaxReturnMode.InterviewFormsMode)
                            {
                                myInterviewController.CanExecuteFilingCommand("Intuit.Ctg.Wte.Service.Filing.FilingCommands.ElectronicStatusHistory", item);
                            }
                            else
                            {
                                item.Enabled = false;
                            }
                            break;
                        }
                        case "efCmdServiceMessage":
                        {
                            if (myTaxReturnDisplayMode == DisplayTaxReturnMode.InterviewMode || myTaxReturnDisplayMode == DisplayTaxReturnMode.InterviewFormsMode)
                            {
                                myInterviewController.CanExecuteFilingCommand("Intuit.Ctg.Wte.Service.Filing.FilingCommands.ElectronicCustomerServiceMessage", item);
                            }
                            else
                            {
                                item.Enabled = false;
                            }
                            break;
                        }
                        case "efCmdAlternativeStatus":
                        {
                            if (myTaxReturnDisplayMode == DisplayTaxReturnMode.InterviewMode || myTaxReturnDisplayMode == DisplayTaxReturnMode.InterviewFormsMode)
                            {
                                myInterviewController.CanExecuteFilingCommand("Intuit.Ctg.Wte.Service.Filing.FilingCommands.AlternateElectronicFilingStatus", item);
                            }
                            else
                            {
                                item.Enabled = false;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Install 2008 CA PAK
        /// </summary>
        /// 
        private void installCaliforniaToolStripMenuItem1_Click(object sender, EventArgs e)
        {
            ISpcfConfiguration appConfig = ConfigManager.GetConfiguration(ConfigConst.ProductAttributes);
            string appEdition = appConfig.GetString("Edition");

            // The SmallBusiness edition adds five delivery components to the eDelivery singleton
            // and then runs a single ManualUpdate; every other edition instead adds one state
            // entry through AddState.
            if (appEdition == "SmallBusiness")
            {
                eDelivery eDelivery = eDelivery.Instance;
                string deliveryName;
                string deliveryDisplayName;

                // Each key is looked up in both the delivery map and the display name map. If a
                // key is absent, TryGetValue sets the out string to null, and that null is what
                // AddComponent receives.
                eStoreMapping.eDeliveryMap.TryGetValue("S2008CA100", out deliveryName);
                eStoreMapping.eDeliveryDisplayNameMap.TryGetValue("S2008CA100", out deliveryDisplayName);
                eDelivery.AddComponent(deliveryName, deliveryDisplayName);

                eStoreMapping.eDeliveryMap.TryGetValue("S2008CA100S", out deliveryName);
                eStoreMapping.eDeliveryDisplayNameMap.TryGetValue("S2008CA100S", out deliveryDisplayName);
                eDelivery.AddComponent(deliveryName, deliveryDisplayName);

                eStoreMapping.eDeliveryMap.TryGetValue("S2008CA565", out deliveryName);
                eStoreMapping.eDeliveryDisplayNameMap.TryGetValue("S2008CA565", out deliveryDisplayName);
                eDelivery.AddComponent(deliveryName, deliveryDisplayName);

                eStoreMapping.eDeliveryMap.TryGetValue("S2008CA541", out deliveryName);
                eStoreMapping.eDeliveryDisplayNameMap.TryGetValue("S2008CA541", out deliveryDisplayName);
                eDelivery.AddComponent(deliveryName, deliveryDisplayName);

                eStoreMapping.eDeliveryMap.TryGetValue("S2008CA568", out deliveryName);
                eStoreMapping.eDeliveryDisplayNameMap.TryGetValue("S2008CA568", out deliveryDisplayName);
                eDelivery.AddComponent(deliveryName, deliveryDisplayName);

                eDelivery.ManualUpdate(this);
                // The early return keeps this edition from also running the AddState path below.
                return;
            }

            eDelivery deliveryService = eDelivery.Instance;
            string state;
            // Outside SmallBusiness, a single key is resolved in both maps and passed to AddState
            // with this form as owner; an absent key again yields null values.
            eStoreMapping.eDeliveryMap.TryGetValue("S2008ZCA", out state);
            string displayName;
            eStoreMapping.eDeliveryDisplayNameMap.TryGetValue("S2008ZCA", out displayName);
            deliveryService.AddState(this, state, displayName);
        }

        /// <summary>
        /// Remove a specific state-city form set from TaxRules when that state-city has no data.
        /// </summary>
        private void removeStateCityFormSet(object sender, System.EventArgs e)
        {
            // The group-copy removal is delegated entirely to the tax return controller.
            myTaxReturnController.DoRemoveGroupCopyHandler();
        }

        /// <summary>
        /// AfterCheckStateChanged event handler for interviewModeCheck.  Updates the view settings based on the new state.
        /// </summary>
        /// <param name="sender">Type ignored - required for signature</param>
        /// <param name="e">Type ignored - required for signature</param>
        private void interviewModeCheck_AfterCheckStateChanged(object sender, EventArgs e)
        {
            // All three AfterCheckStateChanged handlers funnel into ViewCheckState, so the view
            // settings are recomputed whichever check box changed.
            ViewCheckState();
        }

        /// <summary>
        /// AfterCheckStateChanged event handler for formsModeCheck.  Updates the view settings based on the new state.
        /// </summary>
        /// <param name="sender">Type ignored - required for signature</param>
        /// <param name="e">Type ignored - required for signature</param>
        private void formsModeCheck_AfterCheckStateChanged(object sender, EventArgs e)
        {
            ViewCheckState();
        }

        /// <summary>
        /// AfterCheckStateChanged event handler for interviewFormsModeCheck.  Updates the view settings based on the new state.
        /// </summary>
        /// <param name="sender">Type ignored - required for signature</param>
        /// <param name="e">Type ignored - required for signature</param>
        private void interviewFormsModeCheck_AfterCheckStateChanged(object sender, EventArgs e)
        {
            ViewCheckState();
        }

        /// <summary>
        /// MyCTaxData dialog handler.
        /// </summary>
        private void myCTaxDataToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The tax data view is opened through the forms controller, not the tax return
            // controller.
            myFormsController.ShowMyTaxDataView();
        }

        #endregion
        #region Local eventhandling function
        /// <summary>
        /// Open the HelpCenter relevant to the current context
        /// </summary>
        private void buttonHelpCenter_Click(object sender, EventArgs e)
        {
            // Unlike the other mediator calls in this file, this one passes the event arguments as
            // the command parameter instead of null.
            myActiveCommandController.CurrentController.Execute("Intuit.Ctg.Map.Mediator.Commands.MoreAboutThisScreen", e);
        }

        /// <summary>
        /// The interview controller's ShowMoreInfoHelp event runs the same MoreAboutThisScreen
        /// command as the Help Center button, again forwarding its event arguments.
        /// </summary>
        private void myInterviewController_ShowMoreInfoHelp(object sender, EventArgs e)
        {
            myActiveCommandController.CurrentController.Execute("Intuit.Ctg.Map.Mediator.Commands.MoreAboutThisScreen", e);
        }
        #endregion
        #region Community Handlers
        #region Context Menu Handlers
        /// <summary>
        /// Copy the live site URL to the clipboard.
        /// </summary>
        void copyUrToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (myCommunityController != null)
            {
                // Each of the three copy handlers does nothing when no community controller
                // exists; otherwise it places the controller's current value on the clipboard as
                // plain text.
                Clipboard.SetData(DataFormats.Text, myCommunityController.CurrentUrl);
            }
        }

        /// <summary>
        /// Copy the topic IDs to the clipboard.
        /// </summary>
        void copyTopicIDsToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (myCommunityController != null)
            {
                Clipboard.SetData(DataFormats.Text, myCommunityController.CurrentTopicStructure);
            }
        }

        /// <summary>
        /// Copy all debug information to the clipboard.
        /// </summary>
        void copyAllInfoToClipboardToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (myCommunityController != null)
            {
                Clipboard.SetData(DataFormats.Text, myCommunityController.CurrentDebugInformation);
            }
        }
        #endregion

        #endregion
        #region Dispaly Save Load Prints

        /// <summary>
        /// Add Form button click handler.
        /// </summary>
        private void addFormToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The add-form dialog is shown by the forms controller.
            myFormsController.ShowAddFormDialog();
        }

        /// <summary>
        /// trmPanel ControlAdded event handler. Ensures that when a control is added to the panel,
        /// the panel is scrolled back to the top.
        /// </summary>
        private void trmPanel_ControlAdded(object sender, ControlEventArgs e)
        {
            // Ensure that the first panel item is positioned at the top.
            Point p = trmViewPanel.AutoScrollPosition;
            // Only the vertical offset is reset; the horizontal part keeps the value read back
            // from AutoScrollPosition.
            p.Y = 0;
            trmViewPanel.AutoScrollPosition = p;
        }
        #endregion
        #endregion
    }
}
