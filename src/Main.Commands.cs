/*
 * Turns the main form's menus, buttons and window messages into commands published through the
 * use-case command mediator, into calls on the active command controller, or into calls on the
 * tax-return, forms, help and startup controllers. The drop-down opening handlers rebuild each
 * item's visibility, enablement and text from its Tag every time a menu opens. They read the
 * active tax return, the forms-mode flag, configuration and the current controller's CanExecute
 * answers. Closing, switching and exiting follow one pattern: publish a request and go ahead only
 * when the result is null. Shutdown runs through Main_FormClosing and Main_OnAppClosed, with two
 * flags that keep the teardown from running twice.
 */
using System;
using System.Windows.Forms;
using Intuit.Ctg.Map;
using Intuit.Ctg.Map.Mediator;
using Intuit.Ctg.Map.UI;
using Intuit.Ctg.Map.UI.WinForm;
using Intuit.Ctg.Wte.Kernel;
using Intuit.Ctg.Wte.Kernel.Config;
using Intuit.Spc.Foundations.Primary.Config;
using Intuit.Spc.Foundations.Primary.Logging;
using Intuit.Ctg.Wte.Service.Reporter;
using Intuit.Ctg.Wte.Service.Forms;
using Intuit.Ctg.Wte.Service.Entitlement;
using Intuit.Ctg.Wte.Service.TaxDataModel;
using Intuit.Ctg.Wte.UseCase;
using Intuit.Ctg.Wte.UseCase.Forms;
using Intuit.Ctg.Wte.UseCase.Startup;
using Intuit.Ctg.Wte.UseCase.Interview;
using Intuit.Ctg.Wte.UseCase.HomeBase;
using Intuit.Ctg.Wte.UseCase.Help;
using Intuit.Ctg.Wte.UseCase.TaxReturn;

namespace TurboTax
{
    /// <summary>
    /// Interacts with the user using one or more of the Use Cases.
    /// </summary>
    public partial class Main : Form
    {
        #region Private methods

        /// <summary>
        /// Specifies which help menu items can be shown
        /// </summary>
        /// <param name="menuItem"></param>
        /// <returns></returns>
        private bool CanShowHelpMenuItem(string menuItem)
        {
            // Search the NavMenuContent section
            string uri = ConfigManager.GetStringUsingXPath(Intuit.Ctg.Wte.Kernel.Config.ConfigConst.WntaConfiguration,
                    "Intuit.Ctg.Wte.Service.Help.NavMenuContent", "//Item[@Text='" + menuItem.ToString() + "']/@Destination", "not found");

            // The lookup returns the fallback text not found when no NavMenuContent Item has a
            // Text equal to the tag. For example, a tag with no matching Item gives not found and
            // so false, while an Item with a Destination attribute gives that value and true.
            return (!uri.Contains("not found"));
            
        }

        /// <summary>
        /// Serves calculator paste in two modes chosen by the event data. With IsCommandExecute
        /// set, it runs the paste on the active command controller and returns null. Otherwise it
        /// only asks whether paste is possible. Any args that are not CalculatorPasteEventArgs
        /// return null at once.
        /// </summary>
        private object CalculatorPaste(object sender, EventArgs args)
        {
            CalculatorPasteEventArgs e = args as CalculatorPasteEventArgs;
            if (e == null)
            {
                return null;
            }

            // check if ExecuteCommand is true, then execute the command using Command controller
            if (e.IsCommandExecute)
            {
                myActiveCommandController.Execute("Intuit.Ctg.Map.Mediator.Commands.CalculatorPaste", e);
            }
            else
            {
                // The query path passes the original args to CanExecute. A non-null return is the
                // only way the caller learns that paste is allowed, so the null at the end means
                // no.
                if (myActiveCommandController.CanExecute("Intuit.Ctg.Map.Mediator.Commands.CalculatorPaste", args))
                {
                    return 1;  // returning 1 to indicate that copy is possible, not null or it will be assumed to be failure
                }
            }

            return null;
        }

        private void EnableConditionalExplorerGroups()
        {
        }

        ///<summary>
        /// Enables the menu items that are conditional based on the current
        /// state.
        /// </summary>
        /// <param name="state">
        /// True to show menu if they are only available in an return, false to
        /// show menus that are only available otherwise (i.e. outside a return).
        /// </param>
        private void ShowConditionalMenuGroups(bool state)
        {
            // Only top-level drop-down items with a Tag are changed; untagged items and other item
            // types keep their visibility. Example: state true with forms mode off shows file,
            // hides forms and hides homeBaseView.
            foreach (ToolStripItem item in this.menuStrip.Items)
            {
                ToolStripDropDownItem menu = item as ToolStripDropDownItem;
                if (menu == null || menu.Tag == null)
                {
                    continue;
                }

                switch (menu.Tag.ToString())
                {
                    case "file":
                        menu.Visible = state;
                        break;

                    case "forms":
                        // The forms menu needs both the in-return state and a running forms mode,
                        // so passing true alone does not show it.
                        menu.Visible = state && this.myFormsModeRunning;
                        break;

                    case "homeBaseView":
                        menu.Visible = !state;
                        break;

                    default:
                        break;
                }
            }

            // calculator and print center are shown as buttons that act as a toolbar in forms mode
            this.buttonPrintCenter.Visible = state;
            // The calculator button exists only in the SmallBusiness edition, where it follows
            // state like the print center button and myHasCalculatorButton is set. In every other
            // edition it stays hidden whatever state is.
            ISpcfConfiguration product = ConfigManager.GetConfiguration(ConfigConst.ProductAttributes);
            string edition = product.GetString("Edition"); 
            if (edition == "SmallBusiness")
            {
                myHasCalculatorButton = true;
                buttonCalculator.Visible = state;
            }
            else
            {
                buttonCalculator.Visible = false;
            }
        }

        /// <summary>
        /// With a return open, this click only closes it: the close request is published, and on a
        /// null result the form goes back to interview mode and TaxReturnClosed is announced.
        /// NewTaxReturn is published only when no return is active.
        /// </summary>
        private void newTaxReturnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.myTaxReturnController.ActiveTaxReturn != null)
            {
                TaxReturnClosingEventArgs closingReturn = new TaxReturnClosingEventArgs();

                object result = UseCaseMeditor.CommandMediator.Publish(Intuit.Ctg.Wte.UseCase.Commands.CloseTaxReturn,
                        this, (EventArgs)closingReturn);

                // A non-null result means some handler held the close back, so the return stays
                // open and neither interview mode nor the closed announcement follows.
                if (result == null)
                {
                    this.SetUpInterviewMode();
                    TaxReturnClosedEventArgs closedreturn = new TaxReturnClosedEventArgs();
                    object vresult = UseCaseMeditor.CommandMediator.Publish(Intuit.Ctg.Wte.UseCase.Commands.TaxReturnClosed,
                        this, (EventArgs)closedreturn);
                }
            }
            else
            {
                NewTaxReturnEventArgs newTaxReturn = new NewTaxReturnEventArgs();
                UseCaseMeditor.CommandMediator.Publish(Intuit.Ctg.Wte.UseCase.Commands.NewTaxReturn, this, (EventArgs)newTaxReturn);
            }
        }

        /// <summary>
        /// Uses the same close-then-announce sequence as the new-return click, without the switch
        /// back to interview mode. OpenTaxReturn is published only when no return is active.
        /// </summary>
        private void openTaxReturnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (this.myTaxReturnController.ActiveTaxReturn != null)
            {
                TaxReturnClosingEventArgs eventData = new TaxReturnClosingEventArgs();
                object result = UseCaseMeditor.CommandMediator.Publish(Intuit.Ctg.Wte.UseCase.Commands.CloseTaxReturn, this, (EventArgs)eventData);

                if (result == null)
                {
                    TaxReturnClosedEventArgs pEventData = new TaxReturnClosedEventArgs();
                    object presult = UseCaseMeditor.CommandMediator.Publish(Intuit.Ctg.Wte.UseCase.Commands.TaxReturnClosed,
                        this, (EventArgs)pEventData);
                }
            }
            else
            {
                OpenTaxReturnEventArgs eventData = new OpenTaxReturnEventArgs();
                UseCaseMeditor.CommandMediator.Publish(Intuit.Ctg.Wte.UseCase.Commands.OpenTaxReturn, this, (EventArgs)eventData);
            }
        }

        private void transferTaxReturnToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TransferTaxReturnEventArgs eventData = new TransferTaxReturnEventArgs();
            UseCaseMeditor.CommandMediator.Publish(Intuit.Ctg.Wte.UseCase.Commands.TransferTaxReturn, this, (EventArgs)eventData);
        }

        /// <summary>
        /// Routes through CloseApplicationHandler. The exit window message also lands here through
        /// Main_OnCmdMsg, so both exit paths share one RequestExit and Close sequence.
        /// </summary>
        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            CloseApplicationHandler(sender, e);
        }

        /// <summary>
        /// Runs as a menu drops down, so every item is recomputed from the current return and mode
        /// at that moment instead of keeping state from an earlier one.
        /// </summary>
        private void menuOpening(object sender, EventArgs e)
        {
            ToolStripDropDownItem menu = sender as ToolStripDropDownItem;
            if (menu == null)
            {
                return;
            }

            this.EnableConditionalMenuItems(menu);
        }

        /// <summary>
        /// Override the text for the About dialog
        /// </summary>
        /// <param name="sender">Not used</param>
        /// <param name="e">Not used</param>
        private void helpMenuOpening(object sender, EventArgs e)
        {
            ToolStripDropDownItem menu = sender as ToolStripDropDownItem;
            if (menu == null)
            {
                return;
            }

            // Search for our nav menu items
            foreach (object item in menu.DropDownItems)
            {
                // Check for our menu items
                ToolStripMenuItem menuItem = item as ToolStripMenuItem;
                if (menuItem != null)
                {
                    // Check for Tag that is used to specify the context uri
                    if (menuItem.Tag != null && menuItem.Tag.ToString().Length > 0)
                    {
                        // A non-empty Tag names the nav-menu Item to look up, so the entry appears
                        // only when configuration gives it a destination.
                        menuItem.Visible = CanShowHelpMenuItem(menuItem.Tag.ToString());
                    }
                    else
                    {
                        // Untagged items are always shown. Among them, one whose text contains
                        // About TurboTax is retitled from the configured product title: a title X
                        // gives About X... as the text.
                        menuItem.Visible = true;

                        // Search for About TurboTax menu item or other products
                        if (menuItem.Text.Contains("About TurboTax"))
                        {
                            string productTitle = ConfigManager.GetStringUsingXPath(Intuit.Ctg.Wte.Kernel.Config.ConfigConst.WntaConfiguration,
                                    "Intuit.Ctg.Wte.UseCase.Startup.ProductResources", "//@title", String.Empty);

                            // An empty or missing title leaves the existing text unchanged.
                            if (productTitle != null && productTitle.Length > 0)
                            {
                                menuItem.Text = "About " + productTitle + "...";
                            }
                        }
                    }
                }
            }
        }

        ///<summary>
        ///Figure out on the fly if this is visible
        ///</summary>
        private void EnableConditionalMenuItems(ToolStripDropDownItem menu)
        {
            // Used only by the removeState case, to wrap that item for the controller.
            IMenuItem temp;

            // Indexes instead of using foreach because the recentFiles case hands both the menu
            // and the item's position to ToolStripMenuItemProxy.
            for (int i = 0; i < menu.DropDownItems.Count; i++)
            {
                ToolStripItem subMenu = menu.DropDownItems[i];
                ToolStripMenuItem subMenuItem = subMenu as ToolStripMenuItem;

                // Each tagged item takes its state from a single case below. Items whose tag
                // matches no case, and untagged items, keep whatever they had, apart from the name
                // check after the switch.
                if (subMenu.Tag != null)
                {
                    switch (subMenu.Tag.ToString())
                    {
                        case "fileSave":
                            // Example: with an open return named R, the item reads the save prompt
                            // text, a space and R. With an open return that has an empty name, it
                            // shows the bare prompt text. With no return, it is hidden.
                            TaxReturnProject returnProject = myTaxReturnController.ActiveTaxReturn;
                            subMenu.Visible = (returnProject != null);
                            if (returnProject == null || String.IsNullOrEmpty(returnProject.Name))
                            {
                                subMenu.Text = UserPrompts.SaveFileMenuText;
                            }
                            else
                            {
                                subMenu.Text = UserPrompts.SaveFileMenuText + " " + myTaxReturnController.ActiveTaxReturn.Name;
                            }
                            break;

                        case "file":
                            subMenu.Visible = myTaxReturnController.ActiveTaxReturn != null;
                            break;

                        case "noFile":
                            subMenu.Visible = (myTaxReturnController.ActiveTaxReturn == null);
                            break;

                        case "recentFiles":
                            // The controller gets the proxy and whether a return is open, and
                            // updates the recent-files entry through that proxy itself.
                            myTaxReturnController.UpdateRecentFilesMenuItem(
                                    (IMenuItem)new ToolStripMenuItemProxy(menu, i),
                                    (myTaxReturnController.ActiveTaxReturn != null));
                            break;

                        case "appExit":
                            subMenu.Text = UserPrompts.ExitAppMenuText + " " + EntitlementPresenter.EditionTitle;
                            break;

                        case "forms": // form editor mode
                            subMenu.Enabled = this.myFormsModeRunning;
                            break;

                        case "editUndo":
                            // Each edit item asks the controller that is current under the active
                            // command controller whether its command can run now, with null data.
                            // The enabled state therefore follows whichever controller is current
                            // when the menu opens.
                            subMenu.Enabled = this.myActiveCommandController.CurrentController.CanExecute("Intuit.Ctg.Map.Mediator.Commands.EditUndo", null);
                            break;

                        case "editCut":
                            subMenu.Enabled = this.myActiveCommandController.CurrentController.CanExecute("Intuit.Ctg.Map.Mediator.Commands.EditCut", null);
                            break;

                        case "editCopy":
                            subMenu.Enabled = this.myActiveCommandController.CurrentController.CanExecute("Intuit.Ctg.Map.Mediator.Commands.EditCopy", null);
                            break;

                        case "editPaste":
                            subMenu.Enabled = this.myActiveCommandController.CurrentController.CanExecute("Intuit.Ctg.Map.Mediator.Commands.EditPaste", null);
                            break;

                        case "editOverride":
                            subMenu.Enabled = this.myActiveCommandController.CurrentController.CanExecute("Intuit.Ctg.Map.Mediator.Commands.EditOverride", null);
                            // The label changes only when the item is enabled and the controller
                            // also reports that a cancel is possible; a disabled item always reads
                            // &Override. The & marks the mnemonic letter.
                            if (subMenu.Enabled && this.myActiveCommandController.CurrentController.CanExecute("Intuit.Ctg.Map.Mediator.Commands.EditIsCancelOverride", null))
                            {
                                subMenu.Text = "Cancel &Override";
                            }
                            else
                            {
                                subMenu.Text = "&Override";
                            }
                            break;

                        case "editEstimate":
                            subMenu.Enabled = this.myActiveCommandController.CurrentController.CanExecute("Intuit.Ctg.Map.Mediator.Commands.EditEstimate", null);
                            // Same rule as override: Unmark &Estimated appears only on an enabled
                            // item whose controller can unmark.
                            if (subMenu.Enabled && this.myActiveCommandController.CurrentController.CanExecute("Intuit.Ctg.Map.Mediator.Commands.EditIsUnmarkEstimated", null))
                            {
                                subMenu.Text = "Unmark &Estimated";
                            }
                            else
                            {
                                subMenu.Text = "Mark &Estimated";
                            }
                            break;

                        case "editItemize": 
                            subMenu.Enabled = this.myActiveCommandController.CurrentController.CanExecute("Intuit.Ctg.Map.Mediator.Commands.EditItemize", null);
                            break;

                        case "editSortTable":
                            subMenu.Enabled = myActiveCommandController.CurrentController.CanExecute("Intuit.Ctg.Map.Mediator.Commands.EditSortTable", null);
                            break;

                        case "editDeleteTableRow":
                            subMenu.Enabled = myActiveCommandController.CurrentController.CanExecute("Intuit.Ctg.Map.Mediator.Commands.EditDeleteTableRow", null);
                            break;

                        case "editInsertTableRow":
                            subMenu.Enabled = myActiveCommandController.CurrentController.CanExecute("Intuit.Ctg.Map.Mediator.Commands.EditInsertTableRow", null);
                            break;

                        case "removeState":
                            temp = new ToolStripMenuItemProxy(subMenu);

                            // CanRemoveGroupCopy sets the item's state through the proxy. The
                            // interview check comes after it so that, in interview mode, the item
                            // ends disabled whatever the controller set.
                            this.myTaxReturnController.CanRemoveGroupCopy(temp);
                            if (this.myActiveCommandController.CurrentController is InterviewUseCaseController)
                            {
                                subMenu.Enabled = false;
                            }
                            break;

                        case "import":
                            subMenu.Visible = myTaxReturnController.ActiveTaxReturn != null;
                            // Visibility follows the open return first; the edition rule may then
                            // hide every child of the import drop-down.
                            this.EnableImportDropDownMenu(subMenu);
                            break;

                        case "transfer":
                            subMenu.Visible = myTaxReturnController.ActiveTaxReturn != null;
                            subMenu.Enabled = myFormsModeRunning;
                            break;

                        case "releaseDebugging":
                            if (menu != null)
                            {
                                // Both debug entries show a checkmark read fresh from the
                                // WntaPreferences store on each opening. They are unchecked when
                                // the key is absent.
                                ISpcfConfiguration WtaPreferences = ConfigManager.GetConfiguration(ConfigConst.WntaPreferences);
                                bool isUiDebugging = WtaPreferences.GetBoolean("TurboTax.App.TaxDebugging", false);
                                subMenuItem.Checked = isUiDebugging;
                            }
                            break;

                        case "internalFileDialog":
                            {
                                if (menu != null)
                                {
                                    ISpcfConfiguration WtaPreferences = ConfigManager.GetConfiguration(ConfigConst.WntaPreferences);
                                    bool useInternalFileDialog = WtaPreferences.GetBoolean("TurboTax.App.UseInternalFileDialog", false);
                                    subMenuItem.Checked = useInternalFileDialog;
                                }
                            }
                            break;
                        
                        case "formErrors":
                            {
                                // Needs an open return to be visible and a running forms mode to
                                // be enabled, the same pairing as the transfer case.
                                subMenu.Visible = (myTaxReturnController.ActiveTaxReturn != null);
                                subMenu.Enabled = myFormsModeRunning;
                            }
                            break;

                        default:
                            break;
                    }
                }

                // Matched by Name rather than Tag and run after the switch, so for these two items
                // visibility by open return overrides anything a tag case set.
                if (subMenu.Name == "downloadStateToolStripMenuItem" || subMenu.Name == "upgradeToolStripMenuItem")
                {
                    subMenu.Visible = (myTaxReturnController.ActiveTaxReturn != null);
                }
            }
        }

        /// <summary>
        /// In the SmallBusiness edition every child of the import menu is hidden. The import item's
        /// own visibility is left to the caller, and other editions leave the children untouched.
        /// </summary>
        private void EnableImportDropDownMenu(ToolStripItem importMenu)
        {
            ISpcfConfiguration product = ConfigManager.GetConfiguration(ConfigConst.ProductAttributes);
            string edition = product.GetString("Edition"); 
            if (edition == "SmallBusiness")
            {
                ToolStripItemCollection subMenu = ((ToolStripDropDownItem)importMenu).DropDownItems;
                foreach (ToolStripDropDownItem subMenuToDisable in subMenu)
                {
                     subMenuToDisable.Visible = false;
                }
            }
        }

        /// <summary>
        /// Handles the custom window messages we have defined.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <param name="code">The code.</param>
        /// <returns>
        /// A bool indicating whether or not we handled the messages.
        /// </returns>
        private bool Main_OnCmdMsg(int id, int code)
        {
            // Custom application codes from the interop layer. Returning true tells the caller the
            // message was consumed; false leaves it unhandled.
            switch (id)
            {
                case (int)IntuitTaxInterop.AppCodes.APP_CMD_MSG_EXIT:
                    // BeginInvoke defers the exit to a later pass of the message loop instead of
                    // closing while this message is still being handled.
                    this.BeginInvoke(new EventHandler(this.exitToolStripMenuItem_Click), this, new EventArgs());
                    return true;

                case (int)IntuitTaxInterop.AppCodes.APP_CMD_MSG_SESSION_DATA_RECEIVED:
                    {
                        // Session has been acquired.  Open or download the return.
                        TaxReturnClosingEventArgs eventData = new TaxReturnClosingEventArgs();
                        // Only the close and the TaxReturnClosed announcement happen here. True is
                        // returned even when a handler held the close back.
                        object result = UseCaseMeditor.CommandMediator.Publish(Intuit.Ctg.Wte.UseCase.Commands.CloseTaxReturn, this, (EventArgs)eventData);

                        if (result == null)
                        {
                            TaxReturnClosedEventArgs pEventData = new TaxReturnClosedEventArgs();
                            object presult = UseCaseMeditor.CommandMediator.Publish(Intuit.Ctg.Wte.UseCase.Commands.TaxReturnClosed,
                                this, (EventArgs)pEventData);
                        }
                    }
                    return true;
            }

            return false;
        }

        #endregion Private methods

        #region Overrides of Form

        /// <summary>
        /// Custom processing of window messages.
        /// </summary>
        public override bool PreProcessMessage(ref Message msg)
        {
            // Only WM_COMMAND is intercepted. It is published with its LParam and WParam, and any
            // non-null response counts as handled and skips base processing. Every other message,
            // and a WM_COMMAND nobody answered, goes to the base Form.
            switch (msg.Msg)
            {
                case (int)IntuitTaxInterop.MessageIDs.WM_COMMAND:

                    object response = UseCaseMeditor.CommandMediator.Publish((int)IntuitTaxInterop.MessageIDs.WM_COMMAND, this,
                        new WinMessageEventArgs(msg.LParam, msg.WParam));
                    if (response != null)
                    {
                        // return message is handled
                        return true;
                    }

                    break;
            }

            return base.PreProcessMessage(ref msg);
        }

        #endregion Overrides of Form

        #region MainMeditor.CommandMediator

        /// <summary>
        /// Performs any cleanup that is required before the application is closed.
        /// Should be executed as late in the closing process as possible.
        /// </summary>
        private object CloseApplicationHandler(object sender, EventArgs args)
        {
            // A null RequestExit result is taken as leave to close; otherwise the form stays open.
            // Close then raises FormClosing, which publishes RequestExit once more before tearing
            // down. The mediator always gets null back.
            object result = UseCaseMeditor.CommandMediator.Publish(Intuit.Ctg.Wte.UseCase.Commands.RequestExit, this, new EventArgs());
            if (result == null)
            {
                //We know that return is closed so no prompt require.
                this.Close();
            }

            return null;
        }


        #endregion MainMeditor.CommandMediator


        #region MainMeditor.EventMediator

        /// <summary>
        /// Main form is closed and  do the cleanup.
        /// </summary>
        private void Main_OnAppClosed()
        { 
            // myMainAppClosed makes repeat calls return at once, so the help controller, the
            // certificate registration and the interop app manager are torn down only once.
            if (myMainAppClosed)
            {
                return;
            }

            myHelpController.Stop();
            ServerCertificateValidator.Unregister();

            IntuitTaxInterop.AppManager.Instance().Dispose();

            // Both flags are set before Close, so the FormClosing that Close raises skips the exit
            // request and a re-entry here returns immediately.
            myCoreClosed = true;

            this.myMainAppClosed = true;
            Close();
        }


        /// <summary>
        /// Main form is closing then publish saving interview responses.
        /// </summary>
        private bool Main_OnAppClosing() 
        {
            // If something in the chain is listening return false (i.e. a file closing...)
            object result = UseCaseMeditor.CommandMediator.Publish(Intuit.Ctg.Wte.UseCase.Commands.RequestExit, this, new EventArgs());
            // Returns true when no handler objects to exiting and false otherwise. It uses the
            // same RequestExit command as the form-closing path.
            if (result == null)
            {
                return true;
            }

            return false;
        }

        private void Main_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The close starts cancelled and is let through only after RequestExit returns null.
            // Window position and view settings are saved on every attempt, including refused
            // ones.
            e.Cancel = true; // we will close everything first

            this.PersistPosition();
            this.PersistViewSettings();

            // Once Main_OnAppClosed has set myCoreClosed, later closing attempts skip this block,
            // and this handler leaves them cancelled.
            if (!this.myCoreClosed)
            {                
                object result = UseCaseMeditor.CommandMediator.Publish(Intuit.Ctg.Wte.UseCase.Commands.RequestExit, this,  new EventArgs());
                if (result == null)
                {
                    e.Cancel = false; // now we will close            
                    
                    // Teardown order: the interview controller stops, then the interop app closes,
                    // then Main_OnAppClosed disposes the app manager and sets the flags.
                    myInterviewController.Stop();

                    IntuitTaxInterop.AppManager.Instance().CloseApp();
                    this.Main_OnAppClosed();
                }
            }
        }

        private void fileSaveMenuItem_Click(object sender, EventArgs e)
        {
            // Without an active return the click does nothing, so no save command is published.
            if (this.myTaxReturnController.ActiveTaxReturn != null)
            {
                SaveTaxReturnEventArgs eventData = new SaveTaxReturnEventArgs();
                UseCaseMeditor.CommandMediator.Publish(Intuit.Ctg.Wte.UseCase.Commands.SaveTaxReturn, this, (EventArgs)eventData);
            }
        }

        private void fileSaveAsMenuItem_Click(object sender, EventArgs e)
        {
            if (this.myTaxReturnController.ActiveTaxReturn != null)
            {
                SaveTaxReturnEventArgs eventData = new SaveTaxReturnEventArgs();
                // SaveAs is the only difference from the plain save click; the same SaveTaxReturn
                // command serves both.
                eventData.SaveAs = true;
                UseCaseMeditor.CommandMediator.Publish(Intuit.Ctg.Wte.UseCase.Commands.SaveTaxReturn, this, (EventArgs)eventData);
            }
        }

        /// <summary>
        /// Handles the saving of a tax return from process event mediator "Save Tax Return". 
        /// </summary>
        /// <param name="saveAs"></param>
        private bool Main_OnSaveTaxReturnHandler(bool saveAs)
        {
            SaveTaxReturnEventArgs eventData = new SaveTaxReturnEventArgs();
            eventData.SaveAs = saveAs;
            object result = UseCaseMeditor.CommandMediator.Publish(Intuit.Ctg.Wte.UseCase.Commands.SaveTaxReturn, this, (EventArgs)eventData);
            // True only when a handler answers with true. Example: a handler result of false, or
            // no result at all, both give false to the caller.
            return result != null && (bool)result;
        }
        #endregion MainMeditor.EventMediator

        private void passwordMenuItem_Click(object sender, EventArgs e)
        {
            this.myTaxReturnController.ModifyCredentials();
        }

        private void openForms_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Closing the forms window puts the main form back in interview mode.
            SetUpInterviewMode();
        }

        private void PrintTaxReturn()
        {
            if (myTaxReturnController.ActiveTaxReturn != null)
            {
                // A trial user is first shown the purchase dialog. The trial status is read again
                // afterwards, so printing goes ahead only if it is no longer a trial by then;
                // otherwise the click ends without printing. With no active return nothing
                // happens.
                if (EntitlementService.Instance.IsTrial())
                {
                    EntitlementPresenter.InvokePurchaseDialog(new TrialItem());
                }
                if (!EntitlementService.Instance.IsTrial())
                {
                    // Publish print event.
                    UseCaseMeditor.CommandMediator.Publish(Intuit.Ctg.Wte.UseCase.Commands.PrintTaxReturn, this, new PrintTaxReturnEventArgs());
                }
            }
        }

        private void filePrintTaxReturn_Click(object sender, EventArgs e)
        {
            PrintTaxReturn();
        }

        private void filePrintTestPage_Click(object sender, EventArgs e)
        {
            // Hands the test-page print to the interop app manager as a posted command message,
            // then traces the posting.
            IntuitTaxInterop.AppManager.Instance().PostCommandMessage(10035u);
            Logger.Instance().Trace("filePrintTestPage_Click Posted Command Message");
        }

        private void buttonCalculator_Click(object sender, EventArgs e)
        {
            myFormsController.ShowCalculator();
        }

        private void buttonPrintCenter_Click(object sender, EventArgs e)
        {
            // The print center button shares PrintTaxReturn with the menu item, so it follows the
            // same trial and active-return rules.
            PrintTaxReturn();
        }

        private void moreAboutThisScreenToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Unlike the edit commands, this one passes the click's EventArgs through to the
            // current controller.
            myActiveCommandController.CurrentController.Execute("Intuit.Ctg.Map.Mediator.Commands.MoreAboutThisScreen", e);
        }

        private void irsPublicationsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            myHelpController.GoToIrsPublications();
        }
        private void taxTopicVideosToolStripMenuItem_Click(object sender, EventArgs e)
        {
            myHelpController.GoToTaxTopicVideos();
        }

        private void TurboTaxTipsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            myHelpController.GoToTurbotaxTips();
        }

        private void TroubleshootingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            myHelpController.GoToTroubleshooting();
        }

        private void ServiceAndSupportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = sender as ToolStripMenuItem;

            if (menu != null)
            {
                // The item's Tag holds the URL that is opened. This handler and the live-advice
                // one below differ only in which menu item raises them.
                myHelpController.GoToURL(menu.Tag.ToString());
            }
        }

        private void LiveTaxAdviceToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem menu = sender as ToolStripMenuItem;

            if (menu != null)
            {
                myHelpController.GoToURL(menu.Tag.ToString());
            }
        }

        private void SendUsFeedbackToolStripMenuItem_Click(object sender, EventArgs e)
        {
            myHelpController.GoToFeedbackLoop();
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            myHelpController.InvokeAboutDialog();
        }

        private void undoToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Each edit click runs the same command id that its menu-opening case queried with
            // CanExecute, again with null data.
            this.myActiveCommandController.CurrentController.Execute("Intuit.Ctg.Map.Mediator.Commands.EditUndo", null);
        }

        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.myActiveCommandController.CurrentController.Execute("Intuit.Ctg.Map.Mediator.Commands.EditCut", null);
        }

        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.myActiveCommandController.CurrentController.Execute("Intuit.Ctg.Map.Mediator.Commands.EditCopy", null);
        }

        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.myActiveCommandController.CurrentController.Execute("Intuit.Ctg.Map.Mediator.Commands.EditPaste", null);
        }

        private void overrideToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.myActiveCommandController.CurrentController.Execute("Intuit.Ctg.Map.Mediator.Commands.EditOverride", null);
        }

        private void addSupportingDetailsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.myActiveCommandController.CurrentController.Execute("Intuit.Ctg.Map.Mediator.Commands.EditItemize", null);
        }

        private void markEstimateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.myActiveCommandController.CurrentController.Execute("Intuit.Ctg.Map.Mediator.Commands.EditEstimate", null);
        }

        private void debugMenuOpening(object sender, EventArgs e)
        {
            ToolStripDropDownItem menu = sender as ToolStripDropDownItem;
            if (menu == null)
            {
                return;
            }

            // Shares the tag-driven logic of the other menus, so any tagged items here are
            // recomputed on each opening.
            this.EnableConditionalMenuItems(menu); 
        }

        /// <summary>
        /// Changes menu item state, based on if the product has hit the condition required to
        /// enable it
        /// </summary>
        private void toolsMenuOpening(object sender, EventArgs e)
        {
            ToolStripDropDownItem menu = sender as ToolStripDropDownItem;
            if (menu == null)
            {
                return;
            }

            // Only the taxSummary and taxHistory tags are recognised here. Each is enabled from
            // the forms controller's support flag; other items keep their state.
            for (int i = 0; i < menu.DropDownItems.Count; i++)
            {
                ToolStripItem subMenu = menu.DropDownItems[i];
                if (subMenu.Tag != null)
                {
                    switch (subMenu.Tag.ToString())
                    {
                        case "taxSummary":
                            subMenu.Enabled = myFormsController.SupportsTaxSummary;
                            break;

                        case "taxHistory":
                            subMenu.Enabled = myFormsController.SupportsTaxHistory;
                            break;
                    }
                }
            }
        }

        private void showHiddenFormToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Forms display mode is set up before the form chooser opens for the active return.
            SetUpFormsDisplayMode();
            myFormsController.OpenAnyForm(myTaxReturnController.ActiveTaxReturn);
        }

        private void legacyAppNotWorkingToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IntuitTaxInterop.AppManager.Instance().StartApp();
        }

        private void taxHistoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (myTaxReturnController.ActiveTaxReturn != null)
            {
                // When ShowTaxHistory returns false, the request goes to the interop app manager
                // as a posted command message instead, and the posting is traced. Nothing happens
                // without an active return.
                if (!myFormsController.ShowTaxHistory(true, null))
                {
                    IntuitTaxInterop.AppManager.Instance().PostCommandMessage(10024u);
                    Logger.Instance().Trace("taxHistoryToolStripMenuItem_Click Posted Command Message");
                }
            }
        }
        private void taxSummaryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (myTaxReturnController.ActiveTaxReturn != null)
            {
                // Same fallback as tax history: a false from ShowTaxSummary sends a posted command
                // message to the interop app manager.
                if (!myFormsController.ShowTaxSummary(true))
                {
                    IntuitTaxInterop.AppManager.Instance().PostCommandMessage(10020u);
                    Logger.Instance().Trace("taxSummaryToolStripMenuItem_Click Posted Command Message");
                }
            }
        }

        /// <summary>
        /// Calls Startup controller to download states
        /// </summary>
        private void downloadStateToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.myApplicationStartupController.DownloadStates();
        }

        /// <summary>
        /// Test handler for Live Community Events.
        /// </summary>
        private void crashToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Show a LiveCommunity message window that asks whether to send a crash report.
            UseCaseMeditor.EventMediator.Publish(
                    Intuit.Ctg.Wte.UseCase.UseCaseEvents.LiveCommunityStatus,
                    this, new System.EventArgs());
        }

        /// <summary>
        /// Differs from the handler above only in calling AsyncPublish instead of Publish for the
        /// same LiveCommunityStatus event.
        /// </summary>
        private void crashInBackgroundToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Show a LiveCommunity message window that asks whether to send a crash report.
            UseCaseMeditor.EventMediator.AsyncPublish(
                    Intuit.Ctg.Wte.UseCase.UseCaseEvents.LiveCommunityStatus,
                    this, new System.EventArgs());
        }

        private void CrashApplication(object sender, EventArgs e)
        {
            // Throws unconditionally, and nothing in this method catches the exception.
            throw new InvalidProgramException("crash the app");
        }

        private void crashUnmanagedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            IntuitTaxInterop.AppManager.Instance().CrashUnmanagedApplication();
        }

        private void crashInBackgroundUnmanagedToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Posts a command message to the interop app manager and traces it, unlike the
            // unmanaged crash item above, which calls the app manager directly.
            IntuitTaxInterop.AppManager.Instance().PostCommandMessage(12254u);
            Logger.Instance().Trace("crashInBackgroundUnmanagedToolStripMenuItem_Click Posted Command Message");
        }

        /// <summary>
        /// Changes menu item state, based on if the product has hit the condition required to
        /// enable it
        /// </summary>
        private void onlineStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            ToolStripDropDownItem menu = sender as ToolStripDropDownItem;
            if (menu == null)
            {
                return;
            }

            // Reuses the shared tag logic, so online items such as the download-state entry follow
            // the same open-return rules on each opening.
            this.EnableConditionalMenuItems(menu);
        }
    }
}
