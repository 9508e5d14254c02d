/*
 * Drives the main window through its File menu to test creating, saving, opening, recovering and
 * password-protecting returns. Dialogs are replaced: ShowFileDialog becomes a delegate that picks
 * a file in the returns folder, alert prompts are answered from a queue by a mediator subscription
 * that records each prompt text, and passwords come from UseCaseUi.AskPassword. Session builds and
 * saves a return in an earlier window and then exits or kills it, which decides what the next
 * window finds to recover. Menu items are clicked only after their drop-down has opened, because
 * opening is what prepares them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using Intuit.Ctg.Map.UI;
using Intuit.Ctg.Wte.UseCase;
using Intuit.Ctg.Wte.UseCase.TaxReturn;
using Xunit;

namespace TurboTax.Tests
{
    /// <summary>
    /// xUnit makes a new instance for each test and disposes it afterwards, so Dispose restores the
    /// static file dialog that a test swapped.
    /// </summary>
    public class TaxReturnFileTests : IDisposable
    {
        private const string Title = "Tax Return Deluxe 2023";
        private static readonly string Returns = Path.Combine(Ui.UserFolder, "returns");
        /// <summary>
        /// Captured at construction, before any test replaces it.
        /// </summary>
        private readonly Func<FileDialog, DialogResult> myShowFileDialog = TaxReturnUseCaseController.ShowFileDialog;
        /// <summary>
        /// Prompt texts in the order they were asked, across all windows of one test.
        /// </summary>
        private readonly List<string> myPrompts = new List<string>();

        public void Dispose()
        {
            TaxReturnUseCaseController.ShowFileDialog = myShowFileDialog;
        }

        /// <summary>
        /// The autosave record; a clean exit must remove it.
        /// </summary>
        private static string Autosave => Path.Combine(Ui.AppFolder, "Autosave", "autosave.txt");

        /// <summary>
        /// For example, ReturnFile("A") is UserFolder/returns/A.tax.
        /// </summary>
        private static string ReturnFile(string name) => Path.Combine(Returns, name + ".tax");

        private static string Preference(string key)
        {
            return XDocument.Load(Ui.PreferencesFile).Descendants("Setting")
                .Where(s => (string)s.Attribute("key") == key).Select(s => (string)s.Attribute("value")).FirstOrDefault();
        }

        private static DisplayTaxReturnMode Mode(Main main) => Ui.Get<DisplayTaxReturnMode>(main, "myTaxReturnDisplayMode");

        /// <summary>Answers the alerts asked from now on in turn (None when unexpected) and records them.</summary>
        private void Answer(params DialogResult[] answers)
        {
            // Answers are used in order; once the queue is empty, every further alert gets None.
            Queue<DialogResult> queue = new Queue<DialogResult>(answers);
            UseCaseMeditor.CommandMediator.Subscribe("Intuit.Ctg.Wte.UseCase.Commands.AlertPrompt", (s, e) =>
            {
                AlertEventArgs alert = (AlertEventArgs)e;
                myPrompts.Add(alert.Prompt);
                // The handler sets Result on the same args and returns them, which is how the
                // answer reaches the asking code.
                alert.Result = queue.Count > 0 ? queue.Dequeue() : DialogResult.None;
                return alert;
            });
        }

        /// <summary>Creates Main with its arguments as Program.Main does, answers its alerts, shows it.</summary>
        private Main Start(string[] args, params DialogResult[] answers) => Show(new Main(args), answers);

        /// <summary>
        /// DoEvents after Show lets the Shown handlers run, including recovery and opening the
        /// command-line file, before the test inspects the window.
        /// </summary>
        private Main Show(Main main, params DialogResult[] answers)
        {
            Answer(answers);
            main.Show();
            Application.DoEvents();
            return main;
        }

        private void Run(Action body) => Ui.Run(body);

        /// <summary>Ends a window as a killed process would: nothing closes, and the next start has a fresh engine.</summary>
        private static void Kill(Main main)
        {
            // Dispose skips the closing handlers, so there is no save prompt and the autosave is
            // left behind, as after a crash.
            main.Dispose();
            // The engine singleton is disposed so the next Main gets a new one, as a new process
            // would.
            IntuitTaxInterop.AppManager.Instance().Dispose();
        }

        /// <summary>Opens the menu (its DropDownOpening prepares the items) and clicks the item.</summary>
        private static void Click(Main main, string menu, string item)
        {
            ToolStripMenuItem dropDown = Ui.Get<ToolStripMenuItem>(main, menu);
            // Showing the drop-down raises DropDownOpening, which sets which items are available;
            // DoEvents lets it finish before the drop-down is hidden and the item clicked.
            dropDown.ShowDropDown();
            Application.DoEvents();
            dropDown.HideDropDown();
            Ui.Get<ToolStripItem>(main, item).PerformClick();
            Application.DoEvents();
        }

        private static void FileClick(Main main, string item) => Click(main, "fileToolStripMenuItem", item);

        /// <summary>File dialogs choose the named return in the test's folder.</summary>
        private static void ChooseFile(string name)
        {
            // Stays in place for the rest of the test, including later Open clicks, until Dispose
            // restores it.
            TaxReturnUseCaseController.ShowFileDialog = d =>
            {
                d.FileName = ReturnFile(name);
                return DialogResult.OK;
            };
        }

        /// <summary>A session that creates a return and saves it as the name, then ends by Exit or is killed.</summary>
        private void Session(string name, bool killed)
        {
            // No answers are queued, so any alert in this session gets None.
            Main main = Start(new string[0]);
            FileClick(main, "newTaxReturnToolStripMenuItem");
            ChooseFile(name);
            // Save As asks for a name, so the dialog choice must be set first.
            FileClick(main, "fileSaveAsMenuItem");
            // Killing leaves the autosave and the recovery flag as a crash would; Close goes
            // through the normal exit.
            if (killed)
            {
                Kill(main);
            }
            else
            {
                main.Close();
            }
        }

        [Fact]
        public void NewEntersTheInterviewAndShowsTheReturnMenus()
        {
            Ui.NewUser();
            Run(() =>
            {
                Main main = Start(new string[0]);
                FileClick(main, "newTaxReturnToolStripMenuItem");
                Assert.Equal(DisplayTaxReturnMode.InterviewMode, Mode(main));
                Assert.True(Ui.Get<ToolStripMenuItem>(main, "editStripMenuItem").Visible);
                Assert.True(Ui.Get<ToolStripMenuItem>(main, "toolsStripMenuItem").Visible);
                Ui.Get<ToolStripMenuItem>(main, "fileToolStripMenuItem").ShowDropDown();
                // Read while the drop-down is open, after DropDownOpening has set each item's
                // availability.
                Assert.True(new[] { "fileSaveMenuItem", "fileSaveAsMenuItem", "printMenuItem" }.All(i => Ui.Get<ToolStripItem>(main, i).Available));
            });
        }

        [Fact]
        public void SaveWritesASavedReturnUnderItsNameAndSaveAsAsksForANewOne()
        {
            Ui.NewUser();
            Run(() =>
            {
                Main main = Start(new string[0]);
                FileClick(main, "newTaxReturnToolStripMenuItem");
                ChooseFile("Doe");
                FileClick(main, "fileSaveAsMenuItem");
                Assert.Equal(Title + " - Doe", main.Text);
                int asked = 0;
                // Counts file dialogs, so the test can check that Save on a named return asks for
                // none.
                TaxReturnUseCaseController.ShowFileDialog = d =>
                {
                    asked++;
                    d.FileName = ReturnFile("Smith");
                    return DialogResult.OK;
                };
                // Typing an answer changes the return, so Save has new content to write.
                main.Controls.Find("interviewAnswer", true).Single().Text = "Jane Doe";
                FileClick(main, "fileSaveMenuItem");
                Assert.Equal(0, asked);
                Assert.Contains("Jane Doe", File.ReadAllText(ReturnFile("Doe")));
                // Save As asks again even for a named return, and the title takes the new name.
                FileClick(main, "fileSaveAsMenuItem");
                Assert.Equal(1, asked);
                Assert.Equal(Title + " - Smith", main.Text);
            });
        }

        [Fact]
        public void TheReturnNamedOnTheCommandLineIsOpened()
        {
            Ui.NewUser();
            Run(() =>
            {
                Session("Doe", false);
                // The earlier session exited cleanly, so there is nothing to recover and no
                // prompt.
                Main main = Start(new[] { ReturnFile("Doe") });
                Assert.Equal(DisplayTaxReturnMode.InterviewMode, Mode(main));
                Assert.Equal(Title + " - Doe", main.Text);
                Assert.Empty(myPrompts);
            });
        }

        [Fact]
        public void OpenClosesTheOpenReturnFirstThenOpensTheChosenOne()
        {
            Ui.NewUser();
            Run(() =>
            {
                Session("Doe", false);
                Main main = Start(new string[0]);
                FileClick(main, "newTaxReturnToolStripMenuItem");
                // With a return open, the first Open only closes it and returns home; the second
                // Open opens the chosen file.
                FileClick(main, "openTaxReturnToolStripMenuItem");
                Assert.Equal(DisplayTaxReturnMode.TRM, Mode(main));
                ChooseFile("Doe");
                FileClick(main, "openTaxReturnToolStripMenuItem");
                Assert.Equal(Title + " - Doe", main.Text);
            });
        }

        [Fact]
        public void OpeningTheFileMenuFillsTheRecentFilesItem()
        {
            Ui.NewUser();
            Run(() =>
            {
                Session("Doe", false);
                Main main = Start(new string[0]);
                // The earlier session's save put an entry in the recent files, which the drop-down
                // fills in as it opens.
                Ui.Get<ToolStripMenuItem>(main, "fileToolStripMenuItem").ShowDropDown();
                Assert.NotEmpty(Ui.Get<ToolStripMenuItem>(main, "recentFilesToolStripMenuItem").DropDownItems);
            });
        }

        [Fact]
        public void NewWithAReturnOpenReturnsHomeFirst()
        {
            Ui.NewUser();
            Run(() =>
            {
                Main main = Start(new string[0]);
                FileClick(main, "newTaxReturnToolStripMenuItem");
                // A second New with a return open goes home instead of starting another return.
                FileClick(main, "newTaxReturnToolStripMenuItem");
                Assert.Equal(DisplayTaxReturnMode.TRM, Mode(main));
                Assert.Null(Ui.Get<TaxReturnUseCaseController>(main, "myTaxReturnController").ActiveTaxReturn);
                Assert.False(Ui.Get<ToolStripMenuItem>(main, "editStripMenuItem").Visible);
                Assert.True(main.Contains(Ui.Get<Control>(main, "buttonHelpCenter")));
            });
        }

        [Fact]
        public void ExitWithAChangedReturnOffersToSaveClosesItAndEnds()
        {
            Ui.NewUser();
            Run(() =>
            {
                // The single answer No declines the save offer.
                Main main = Start(new string[0], DialogResult.No);
                FileClick(main, "newTaxReturnToolStripMenuItem");
                main.Controls.Find("interviewAnswer", true).Single().Text = "Jane Doe";
                FileClick(main, "exitToolStripMenuItem");
                Assert.True(main.IsDisposed);
                Assert.Contains("save the changes", Assert.Single(myPrompts));
            });
            // After a normal exit the autosave is gone and the flag says recovery succeeded, so
            // the next start recovers nothing.
            Assert.False(File.Exists(Autosave));
            Assert.Equal("true", Preference("TurboTax.App.RecoverFileSuccessful"));
        }

        [Theory]
        [InlineData(DialogResult.Yes, DialogResult.None, "Doe")]
        [InlineData(DialogResult.No, DialogResult.No, "Doe")]
        [InlineData(DialogResult.No, DialogResult.Yes, "Smith")]
        public void WithAFileArgumentRecoveryIsAskedAndDeclinedOnlyWhenSure(DialogResult recover, DialogResult sure, string opened)
        {
            Ui.NewUser();
            Run(() =>
            {
                Session("Smith", false);
                // The second session is killed, so its return is the one left to recover.
                Session("Doe", true);
                Main main = Start(new[] { ReturnFile("Smith") }, recover, sure);
                // The "are you sure" alert comes only after recovery is declined.
                Assert.Equal(recover == DialogResult.No ? 2 : 1, myPrompts.Count);
                // The first prompt names the file given on the command line.
                Assert.Contains("Smith", myPrompts[0]);
                Assert.Equal(Title + " - " + opened, main.Text);
            });
        }

        [Fact]
        public void ASecondKilledSessionAsksBeforeRecovering()
        {
            Ui.NewUser();
            string flagAtOpen = null;
            Run(() =>
            {
                Session("Doe", true);
                // Created directly rather than through Start, so the handler is attached before
                // Show runs recovery.
                Main recovering = new Main(new string[0]);
                // Reads the flag at the moment the recovered return is created.
                Ui.Get<TaxReturnUseCaseController>(recovering, "myTaxReturnController").TaxReturnCreated +=
                    (s, e) => flagAtOpen = Preference("TurboTax.App.RecoverFileSuccessful");
                // This recovery is silent, and the window is then killed again during it.
                Kill(Show(recovering));
                Assert.Empty(myPrompts);
                // The flag was already false while recovery ran, so a crash in it is remembered.
                Assert.Equal("false", flagAtOpen);
                // Because the flag is still false, this start asks first; Yes recovers.
                Main main = Start(new string[0], DialogResult.Yes);
                Assert.Single(myPrompts);
                Assert.Equal(Title + " - Doe", main.Text);
            });
        }

        [Fact]
        public void ACommandLineFileThatDoesNotExistOpensNothing()
        {
            Ui.NewUser();
            Run(() =>
            {
                // A missing file opens nothing and asks nothing.
                Main main = Start(new[] { ReturnFile("Missing") });
                Assert.Equal(DisplayTaxReturnMode.TRM, Mode(main));
                Assert.Equal(Title, main.Text);
                Assert.Empty(myPrompts);
            });
        }

        [Fact]
        public void APasswordSetOnASavedReturnIsAskedAtTheNextOpenAndAWrongOneKeepsItClosed()
        {
            Ui.NewUser();
            // Static hook, saved so the finally block can restore it.
            Func<string, string> askPassword = UseCaseUi.AskPassword;
            // Traced: two entries that differ, a matching pair, a wrong one at the next open, then
            // the right one at the menu Open; Assert.Empty checks that all six were used.
            Queue<string> typed = new Queue<string>(new[] { "secret", "typo", "secret", "secret", "wrong", "secret" });
            List<string> asked = new List<string>();
            UseCaseUi.AskPassword = prompt =>
            {
                asked.Add(prompt);
                return typed.Dequeue();
            };
            try
            {
                Run(() =>
                {
                    Main main = Start(new string[0]);
                    FileClick(main, "newTaxReturnToolStripMenuItem");
                    ChooseFile("Doe");
                    FileClick(main, "fileSaveAsMenuItem");
                    FileClick(main, "passwordMenuItem");
                    // Four asks: the first pair differs and raises one alert, the second pair
                    // matches.
                    Assert.Equal(4, asked.Count);
                    Assert.Contains("differ", Assert.Single(myPrompts));
                    // Saving writes the return with the password set.
                    FileClick(main, "fileSaveMenuItem");
                    main.Close();
                    main = Start(new[] { ReturnFile("Doe") });
                    // One more ask at open; the wrong answer keeps the return closed and the
                    // window at home.
                    Assert.Equal(5, asked.Count);
                    Assert.Equal(DisplayTaxReturnMode.TRM, Mode(main));
                    Assert.Equal(Title, main.Text);
                    Assert.Contains("stays closed", myPrompts.Last());
                    // The file dialog still chooses the same return, and the last queued password
                    // opens it.
                    FileClick(main, "openTaxReturnToolStripMenuItem");
                    Assert.Equal(Title + " - Doe", main.Text);
                    Assert.Empty(typed);
                });
            }
            finally
            {
                UseCaseUi.AskPassword = askPassword;
            }
        }
    }
}
