/*
 * Tests that drive the main window through its menus, mode check boxes and buttons, then check the
 * resulting checked or visible state, clipboard text, published commands and status strip
 * contents. Open resets the user, starts the program, subscribes one handler to both alert-prompt
 * command names so message boxes are answered automatically and their prompts collected in the
 * shared Prompts list, and then opens a new return. Most tests start from that state; the rest
 * call Ui.Start directly. The helpers read private fields by name through Ui.Get, and Flags folds
 * several checked or visible states into a letter string so one assertion covers them. Tests that
 * need a paid entitlement set the shared EntitlementService flag and put it back to false in
 * finally, whatever the outcome.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Intuit.Ctg.Map.UI;
using Intuit.Ctg.Map.UI.WinForm;
using Intuit.Ctg.Wte.Kernel;
using Intuit.Ctg.Wte.Service.Entitlement;
using Intuit.Ctg.Wte.UseCase;
using Intuit.Ctg.Wte.UseCase.Forms;
using Intuit.Ctg.Wte.UseCase.Interview;
using Intuit.Ctg.Wte.UseCase.LiveCommunity;
using Xunit;

namespace TurboTax.Tests
{
    /// <summary>Display modes, routed Edit/Forms commands, view preferences, heading bar layout, prompts and progress.</summary>
    public class ModeTests
    {
        /// <summary>
        /// Prefixes for the mediator keys; each command or event name is one of these joined with a
        /// short type and member, e.g. UseCase + "Commands.AlertPrompt".
        /// </summary>
        private const string UseCase = "Intuit.Ctg.Wte.UseCase.", Kernel = "Intuit.Ctg.Wte.Kernel.";
        /// <summary>
        /// Static, so it is shared by every test in the class; Open clears it, so it only holds
        /// prompts answered since the last Open.
        /// </summary>
        private static readonly List<string> Prompts = new List<string>();

        /// <summary>Starts the program as a new user, answers its message boxes (OK / No) and opens a new return.</summary>
        private static Main Open()
        {
            // The user is reset before Start; the status bar test shows that one Start saves
            // preferences the next one reads, so without the reset an earlier test's choices could
            // carry over.
            Ui.NewUser();
            Main main = Ui.Start();
            // Cleared before the handler is subscribed, so the list holds only this window's
            // prompts.
            Prompts.Clear();
            // Answers OK when OK is the only button and No for every other button set, so yes/no
            // questions are declined; the same args come back as the command's result.
            CommandHandler answer = (sender, e) =>
            {
                Prompts.Add(((AlertEventArgs)e).Prompt);
                ((AlertEventArgs)e).Result = ((AlertEventArgs)e).Buttons == MessageBoxButtons.OK ? DialogResult.OK : DialogResult.No;
                return e;
            };
            // The same handler goes on both the service mediator and the use-case mediator, since
            // alerts can be published through either name.
            ServiceMediator.CommandMediator.Subscribe(Kernel + "ServiceCommands.AlertPrompt", answer);
            UseCaseMeditor.CommandMediator.Subscribe(UseCase + "Commands.AlertPrompt", answer);
            // The return is opened only after the handler is subscribed, so any prompt it raises
            // is answered and recorded.
            Click(main, "newTaxReturnToolStripMenuItem");
            return main;
        }

        /// <summary>
        /// Reads a private field of the window by name, cast to T.
        /// </summary>
        private static T F<T>(Main main, string field) => Ui.Get<T>(main, field);

        /// <summary>Counts the print commands published from now on (the tax return controller no longer gets them).</summary>
        private static List<object> PrintCommands()
        {
            List<object> printed = new List<object>();
            // The subscriber only records each published args and returns null; tests then assert
            // the count, none while unpaid and one after Print in paid forms view.
            UseCaseMeditor.CommandMediator.Subscribe(UseCase + "Commands.PrintTaxReturn", (sender, e) => { printed.Add(e); return null; });
            return printed;
        }

        /// <summary>
        /// PerformClick runs the item's click handlers as a real click would.
        /// </summary>
        private static void Click(Main main, string item) => F<ToolStripItem>(main, item).PerformClick();

        /// <summary>
        /// OnMouseClick is protected on CheckBox, so it is called through Ui.Call with a left click
        /// at (5, 5), going through the mouse path instead of setting Checked.
        /// </summary>
        private static void MouseClick(Main main, string check) =>
            Ui.Call(F<CheckBox>(main, check), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));

        private static void OpenMenu(Main main, string menu)
        {
            // Showing and then hiding the drop-down lets any handler that refreshes items when the
            // menu opens run, so Checked, Enabled and Text are up to date before they are read.
            F<ToolStripMenuItem>(main, menu).ShowDropDown();
            F<ToolStripMenuItem>(main, menu).HideDropDown();
        }

        /// <summary>
        /// Searches the whole control tree for the first button with exactly this text; First
        /// throws if there is none.
        /// </summary>
        private static void Press(Control root, string text) => Controls(root).OfType<Button>().First(b => b.Text == text).PerformClick();

        /// <summary>
        /// Depth-first, each control before its descendants, so nested panels are searched too.
        /// </summary>
        private static IEnumerable<Control> Controls(Control root) => root.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(Controls(c)));

        /// <summary>
        /// Takes letter and field name pairs and returns the letters of those that are on, in the
        /// order given; for example ("I", a, "F", b) with only b on gives "F".
        /// </summary>
        private static string Flags(Main main, bool visible, params string[] letterAndField)
        {
            string flags = string.Empty;
            for (int i = 0; i < letterAndField.Length; i += 2)
            {
                object item = Ui.Get<object>(main, letterAndField[i + 1]);
                // With visible set, Visible is read from a Control, else from a ToolStripItem;
                // otherwise Checked is read from a CheckBox, else from a ToolStripMenuItem; any
                // other field type fails the cast.
                bool on = visible ? (item as Control)?.Visible ?? ((ToolStripItem)item).Visible
                    : (item as CheckBox)?.Checked ?? ((ToolStripMenuItem)item).Checked;
                flags += on ? letterAndField[i] : string.Empty;
            }
            return flags;
        }

        /// <summary>The mode shown checked (I, F, S), the same on the mode buttons and in the View menu.</summary>
        private static string Checked(Main main)
        {
            // The View menu is opened first so its check marks are refreshed before being
            // compared.
            OpenMenu(main, "viewToolStripMenuItem");
            string buttons = Flags(main, false, "I", "interviewModeCheck", "F", "formsModeCheck", "S", "interviewFormsModeCheck");
            // The assertion sits in the helper, so any mismatch between the mode buttons and the
            // View menu fails the calling test.
            Assert.Equal(buttons, Flags(main, false, "I", "easyStepViewToolStripMenuItem", "F", "formsViewToolStripMenuItem", "S", "splitViewToolStripMenuItem"));
            return buttons;
        }

        [Fact]
        public void ViewMenuModeButtonsAndSwitchCommandMoveBetweenModes()
        {
            Ui.Run(() =>
            {
                Main main = Open();
                // A new return starts in interview mode, shown as "I".
                Assert.Equal("I", Checked(main));
                Click(main, "splitViewToolStripMenuItem");
                Assert.Equal("S", Checked(main));
                // The mode check boxes and the View menu items each move between modes, and every
                // step is checked on both.
                MouseClick(main, "interviewModeCheck");
                Assert.Equal("I", Checked(main));
                MouseClick(main, "interviewFormsModeCheck");
                Assert.Equal("S", Checked(main));
                Click(main, "easyStepViewToolStripMenuItem");
                Assert.Equal("I", Checked(main));
                Click(main, "splitViewToolStripMenuItem");
                // Publishing SwitchActiveMode with Interview from split view brings interview mode
                // back, the same as the menu.
                UseCaseMeditor.CommandMediator.Publish(UseCase + "Commands.SwitchActiveMode", null, new SwitchActiveModeEventArgs(SwitchActiveModeEventArgs.Mode.Interview));
                Assert.Equal("I", Checked(main));
                main.Close();
            });
        }

        [Fact]
        public void InterviewViewAsksForSplitViewCommunityAndHelp()
        {
            Ui.Run(() =>
            {
                Main main = Open();
                InterviewUseCaseController interview = F<InterviewUseCaseController>(main, "myInterviewController");
                // CreatedView moved the community pane into the interview's own panel.
                Assert.Equal("Live Community", interview.LiveCommunityPanel.Controls[0].Name);
                // Buttons are found by their text anywhere in the window, so these are the
                // interview's own split view buttons.
                Press(main, "Split view");
                Assert.Equal("S", Checked(main));
                Assert.True(interview.SplitViewEnabled);
                Press(main, "End split view");
                Assert.Equal("I", Checked(main));
                // The menu item takes the community pane out of the interview panel; the Live
                // Community button puts exactly one control back and leaves the controller open.
                Click(main, "liveCommunityToolStripMenuItem");
                Assert.Empty(interview.LiveCommunityPanel.Controls);
                Press(main, "Live Community");
                Assert.False(F<CommunityController>(main, "myCommunityController").IsClosed);
                Assert.Single(interview.LiveCommunityPanel.Controls);
                // Each copy item is clicked and the clipboard read back in turn: the topic link,
                // the topic path and the controller's debug information, all for the Personal Info
                // topic a new return starts on.
                Assert.Equal(new[] { "https://www.example.com/community?topic=Personal%20Info", "Step-by-Step/Personal Info",
                    F<CommunityController>(main, "myCommunityController").CurrentDebugInformation },
                    new[] { "copyUrToolStripMenuItem", "copyTopicIDsToClipboardToolStripMenuItem", "copyAllInfoToClipboardToolStripMenuItem" }
                    .Select(item => { Click(main, item); return Clipboard.GetText(); }));
                object jump = null;
                // Keeps the Source of the jump request, which names the interview topic that asked
                // for it.
                EventHandler seen = (sender, e) => jump = ((Intuit.Ctg.Map.JumpToUrlEventArgs)e).Source;
                ServiceMediator.EventMediator.Subscribe(Kernel + "ServiceEvents.JumpToUrlRequested", seen);
                Press(main, "More info");
                // Unsubscribed right after the press so the handler does not stay on the shared
                // mediator for later tests.
                ServiceMediator.EventMediator.Unsubscribe(Kernel + "ServiceEvents.JumpToUrlRequested", seen);
                Assert.Equal("Interview: Personal Info", jump);
                main.Close();
            });
        }

        [Fact]
        public void FormsAndPrintWhileUnpaidShowThePurchaseDialogAndStay()
        {
            Ui.Run(() =>
            {
                Main main = Open();
                // Subscribed after Open, so only print commands from this test are counted.
                List<object> printed = PrintCommands();
                Click(main, "splitViewToolStripMenuItem");
                // Outside forms mode the interview's request to come back from the forms is ignored.
                Ui.Call(main, "myInterviewController_SwitchToInterview", null, EventArgs.Empty);
                Assert.Equal("S", Checked(main));
                // Five ways into forms or printing follow: View menu, forms check box, Forms
                // button, Print menu item and print center button; each one shows the purchase
                // prompt.
                Click(main, "formsViewToolStripMenuItem");
                MouseClick(main, "formsModeCheck");
                Press(main, "Forms");
                Click(main, "printMenuItem");
                F<Button>(main, "buttonPrintCenter").PerformClick();
                // Five purchase prompts, no print command, still split view and no Forms menu:
                // none of the five got through while unpaid.
                Assert.Equal(5, Prompts.Count(p => p.StartsWith("Purchase the full version")));
                Assert.Empty(printed);
                Assert.Equal("S", Checked(main));
                Assert.False(F<ToolStripMenuItem>(main, "formsToolStripMenuItem").Visible);
                main.Close();
            });
        }

        [Fact]
        public void PaidFormsModeRoutesCommandsAndReturnsToTheSavedView()
        {
            // Set before Ui.Run so the window sees a paid user from its start.
            EntitlementService.Instance.IsPaid = true;
            try
            {
                Ui.Run(() =>
                {
                    Main main = Open();
                    Click(main, "splitViewToolStripMenuItem");
                    MouseClick(main, "formsModeCheck");
                    Assert.Equal("F", Checked(main));
                    // Asking again changes nothing: the view to return to stays split view.
                    Click(main, "formsViewToolStripMenuItem");
                    // The saved view is still InterviewFormsMode, the split view left when forms
                    // mode was first entered.
                    Assert.Equal(DisplayTaxReturnMode.InterviewFormsMode, F<DisplayTaxReturnMode>(main, "myRestoreInterviewDisplayMode"));
                    Assert.True(F<ToolStripMenuItem>(main, "formsToolStripMenuItem").Visible);
                    // The active command controller now routes commands to the forms controller,
                    // and the Forms menu is shown.
                    Assert.IsType<FormsUseCaseController>(F<CommandController>(main, "myActiveCommandController").CurrentController);
                    OpenMenu(main, "formsToolStripMenuItem");
                    // Read after opening the menu, the Remove item's text names the active form.
                    Assert.Equal("&Remove Form 1040", F<ToolStripItem>(main, "removeFormToolStripMenuItem").Text);
                    // Requests that only apply to the interview views are ignored here.
                    Ui.Call(main, "myInterviewController_EndSplitMode", null, EventArgs.Empty);
                    Ui.Call(main, "myInterviewController_SwitchToSplitMode", null, EventArgs.Empty);
                    Assert.Equal("F", Checked(main));
                    // Guide Me goes to the forms controller, which moves the interview; split view comes back.
                    Click(main, "guideMeToolStripMenuItem");
                    Assert.Equal("S", Checked(main));
                    Assert.IsType<InterviewUseCaseController>(F<CommandController>(main, "myActiveCommandController").CurrentController);
                    Assert.False(F<ToolStripMenuItem>(main, "formsToolStripMenuItem").Visible);
                    // Entered from interview view this time, so the Back button returns to "I",
                    // not to split view.
                    Click(main, "easyStepViewToolStripMenuItem");
                    Click(main, "formsViewToolStripMenuItem");
                    Press(main, "Back to Step-by-Step");
                    Assert.Equal("I", Checked(main));
                    main.Close();
                });
            }
            finally
            {
                EntitlementService.Instance.IsPaid = false;
            }
        }

        [Fact]
        public void PaidFormsViewRemovesTheStateAddsAFormShowsErrorsZoomsAndPrints()
        {
            EntitlementService.Instance.IsPaid = true;
            try
            {
                Ui.Run(() =>
                {
                    Main main = Open();
                    List<object> printed = PrintCommands();
                    OpenMenu(main, "jumpToInterviewTopicToolStripMenuItem");
                    // The Jump To menu item is picked by its Tag, not its text, and Single fails
                    // if no item or more than one has this tag.
                    F<ToolStripMenuItem>(main, "jumpToInterviewTopicToolStripMenuItem").DropDownItems.Cast<ToolStripItem>().Single(i => "State Taxes".Equals(i.Tag)).PerformClick();
                    // Answering the state question adds a state to the return.
                    Controls(main).Single(c => c.Name == "interviewAnswer").Text = "CA";
                    Func<bool> removeState = () =>
                    {
                        OpenMenu(main, "fileToolStripMenuItem");
                        return F<ToolStripItem>(main, "removeStateToolStripMenuItem").Enabled;
                    };
                    // Remove State is disabled in interview view even with a state, enabled in
                    // forms view, and disabled again once the state is removed.
                    Assert.False(removeState());
                    Click(main, "formsViewToolStripMenuItem");
                    Assert.True(removeState());
                    Click(main, "removeStateToolStripMenuItem");
                    Assert.False(removeState());
                    FormsUseCaseController forms = F<FormsUseCaseController>(main, "myFormsController");
                    // Ui.AnswerDialogs runs the click and answers the dialogs it opens; exactly
                    // one, Add a Form, is expected, and Schedule B then becomes the active form.
                    Assert.Equal(new[] { "Add a Form" }, Ui.AnswerDialogs(() => Click(main, "addFormToolStripMenuItem")));
                    Assert.Equal("Schedule B", forms.ActiveFormName);
                    // Form errors moves to Form 1040, where the error is.
                    Click(main, "formErrorsToolStripMenuItem");
                    Assert.Equal("Form 1040", forms.ActiveFormName);
                    Click(main, "selectLineToolStripMenuItem"); // the Income line
                    // Zooming from the Income line selected above opens Form W-2.
                    Click(main, "quickZoomToolStripMenuItem");
                    Assert.Equal("Form W-2", forms.ActiveFormName);
                    Click(main, "printMenuItem");
                    // Paid, Print publishes exactly one print command.
                    Assert.Single(printed);
                    main.Close();
                });
            }
            finally
            {
                EntitlementService.Instance.IsPaid = false;
            }
        }

        [Fact]
        public void EditItemsFollowTheInterviewFieldAndAct()
        {
            Ui.Run(() =>
            {
                Main main = Open();
                // First throws if the interview answer box is missing.
                TextBox field = Controls(main).OfType<TextBox>().First(t => t.Name == "interviewAnswer");
                field.Text = "Jane Doe";
                OpenMenu(main, "editStripMenuItem");
                // With text but nothing selected Copy is disabled; after SelectAll, Cut is
                // enabled; the Edit menu is reopened before each read so it reflects the field.
                Assert.False(F<ToolStripItem>(main, "copyToolStripMenuItem").Enabled);
                field.SelectAll();
                OpenMenu(main, "editStripMenuItem");
                Assert.True(F<ToolStripItem>(main, "cutToolStripMenuItem").Enabled);
                Click(main, "copyToolStripMenuItem");
                Assert.Equal("Jane Doe", Clipboard.GetText());
                // Marking the field estimated flips the item's text to Unmark on the next menu
                // open.
                Click(main, "markEstimatedToolStripMenuItem");
                OpenMenu(main, "editStripMenuItem");
                Assert.Equal("Unmark &Estimated", F<ToolStripItem>(main, "markEstimatedToolStripMenuItem").Text);
                main.Close();
            });
        }

        [Fact]
        public void StatusBarHiddenFromTheViewMenuStaysHiddenAtTheNextStart()
        {
            // Called outside Ui.Run, before the first start, so this test sees the status bar at
            // its reset setting.
            Ui.NewUser();
            Ui.Run(() =>
            {
                Main main = Ui.Start();
                // Clicking the item hides the status bar; the closed window saves that, and the
                // restarted window reads it back.
                Click(main, "statusBarToolStripMenuItem");
                main.Close();
                main = Ui.Start();
                // After the restart the strip is hidden and the View menu item unchecked.
                Assert.False(F<StatusStrip>(main, "statusStrip").Visible);
                OpenMenu(main, "viewToolStripMenuItem");
                Assert.False(F<ToolStripMenuItem>(main, "statusBarToolStripMenuItem").Checked);
                main.Close();
            });
        }

        [Fact]
        public void DebugTogglesFlipTheirPreferencesAndShowChecked()
        {
            Ui.NewUser();
            Ui.Run(() =>
            {
                Main main = Ui.Start();
                Click(main, "releaseDebuggingToolStripMenuItem");
                Click(main, "useInternalFileDialogsToolStripMenuItem");
                // The internal dialog choice is read from the static flag on
                // CommonDialogPromptProxy.
                Assert.True(CommonDialogPromptProxy.UseInternalDialog);
                OpenMenu(main, "debugToolStripMenuItem");
                // "RI": both debug items show checked once the Debug menu is opened.
                Assert.Equal("RI", Flags(main, false, "R", "releaseDebuggingToolStripMenuItem", "I", "useInternalFileDialogsToolStripMenuItem"));
                main.Close();
            });
        }

        [Fact]
        public void HeadingBarDropsButtonsAtTheTierBoundaries()
        {
            Ui.Run(() =>
            {
                Main main = Open();
                // Normal state so that setting ClientSize takes effect.
                main.WindowState = FormWindowState.Normal;
                int print = F<Control>(main, "buttonPrintCenter").Width, banner = F<Control>(main, "productBanner").Width;
                // The width that shows the help button: refund monitor panel, view controls panel
                // and help button together.
                int help = F<Control>(main, "myRefundMonitorPanel").Width + F<Control>(main, "viewControlsLayoutPanel").Width + F<Control>(main, "buttonHelpCenter").Width;
                Func<int, string> shown = width =>
                {
                    main.ClientSize = new Size(width, 600);
                    // The window is resized to the given width, then the visible buttons are read
                    // as letters.
                    return Flags(main, true, "H", "buttonHelpCenter", "P", "buttonPrintCenter", "B", "productBanner");
                };
                // At each boundary one pixel less drops a button: help - 1 shows none, help shows
                // H, help + print shows HP, and help + print + banner shows HPB.
                Assert.Equal(new[] { "", "H", "H", "HP", "HP", "HPB" }, new[] { help - 1, help, help + print - 1, help + print, help + print + banner - 1, help + print + banner }.Select(shown));
                main.Close();
            });
        }

        [Fact]
        public void PromptsShowTheAlertWithTheProductCaptionAndTheDialogThatAsks()
        {
            Ui.NewUser();
            Ui.Run(() =>
            {
                Main main = Ui.Start();
                string caption = null;
                // The timer ticks on the UI thread while the modal dialog runs its loop, records
                // each open AlertDialog's caption and closes it with No.
                System.Windows.Forms.Timer answer = new System.Windows.Forms.Timer { Interval = 50 };
                answer.Tick += delegate
                {
                    foreach (AlertDialog dialog in Application.OpenForms.OfType<AlertDialog>().ToList())
                    {
                        caption = dialog.Text;
                        dialog.DialogResult = DialogResult.No;
                    }
                };
                answer.Start();
                AlertEventArgs alert = new AlertEventArgs("Go on?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                // Publish returns the same args object it was given, with Result filled in.
                Assert.Same(alert, UseCaseMeditor.CommandMediator.Publish(UseCase + "Commands.AlertPrompt", null, alert));
                // With no caption in the args, the dialog shows the product caption.
                Assert.Equal("Tax Return Deluxe 2023", caption);
                Assert.Equal(DialogResult.No, alert.Result);
                // A caption given in the args is kept, as "Own" shows.
                ServiceMediator.CommandMediator.Publish(Kernel + "ServiceCommands.AlertPrompt", null, new AlertEventArgs("Go on?") { Caption = "Own" });
                answer.Stop();
                Assert.Equal("Own", caption);
                // Args that are not AlertEventArgs give null and no dialog.
                Assert.Null(UseCaseMeditor.CommandMediator.Publish(UseCase + "Commands.AlertPrompt", null, EventArgs.Empty));
                // When the sender is an IDialogPrompt, its ShowModal result comes back; with the
                // window as sender the service command gives null.
                Assert.Equal("chosen", UseCaseMeditor.CommandMediator.Publish(UseCase + "Commands.DialogPrompt", new Chosen(), EventArgs.Empty));
                Assert.Null(ServiceMediator.CommandMediator.Publish(Kernel + "ServiceCommands.DialogPrompt", main, EventArgs.Empty));
                main.Close();
            });
        }

        /// <summary>
        /// A dialog prompt that returns "chosen" without showing anything.
        /// </summary>
        private class Chosen : IDialogPrompt
        {
            public object ShowModal() => "chosen";
        }

        [Fact]
        public void ProgressEventsAndTheEngineDriveTheStatusStripAndClear()
        {
            Ui.NewUser();
            Ui.Run(() =>
            {
                Main main = Ui.Start();
                ToolStripItem prompt = F<ToolStripItem>(main, "statusPrompt");
                ToolStripProgressBar bar = F<ToolStripProgressBar>(main, "statusProgress");
                // Current 2 of total 4; the newline in the text is shown as a space.
                ProgressEventArgs progress = new ProgressEventArgs("check", "Checking\nthe return", 2, 4);
                UseCaseMeditor.EventMediator.Publish(UseCase + "UseCaseEvents.Progress", null, progress);
                // The prompt text ends with a space, so the joined string reads "Checking the
                // return " + "2/4" + "True".
                Assert.Equal("Checking the return 2/4True", prompt.Text + bar.Value + "/" + bar.Maximum + bar.Visible);
                // A current increment past the total shows as 0.
                ServiceMediator.EventMediator.Publish(Kernel + "ServiceEvents.Progress", null, new ProgressEventArgs("check", "Over", 12, 10));
                Assert.Equal(0, bar.Value);
                // The same args, now complete: the prompt text is emptied and both prompt and bar
                // are hidden, which joins to "FalseFalse".
                progress.Complete = true;
                UseCaseMeditor.EventMediator.Publish(UseCase + "UseCaseEvents.Progress", null, progress);
                Assert.Equal("FalseFalse", prompt.Text + prompt.Visible + bar.Visible);
                List<string> seen = new List<string>();
                // Each engine progress callback records the strip as it stands, already updated by
                // the window when this handler runs.
                IntuitTaxInterop.AppManager.Instance().OnProgress += (text, current, total) => seen.Add(prompt.Text + bar.Value + "/" + bar.Maximum + bar.Visible);
                Click(main, "legacyAppNotWorkingToolStripMenuItem");
                // Only the first, third and fourth callbacks are checked: 1/3, 3/3, and the
                // cleared state with a single-space prompt, 0 of 0, hidden.
                Assert.Equal(new[] { "Starting the tax engine... 1/3True", "Starting the tax engine... 3/3True", " 0/0False" }, new[] { seen[0], seen[2], seen[3] });
                main.Close();
            });
        }
    }
}
