/*
 * Exercises the main window's menu items end to end inside Ui.Run. Each test starts the program,
 * clicks items with PerformClick, and checks the result in one of several ways: private state read
 * through Ui.Get, the engine's record list, prompts caught on the service mediator, published jump
 * events, or a problem report written by a child process. The engine record is a shared, growing
 * list, so EngineRecordCount must be taken before the clicks and EngineRecord called after them;
 * only the tail since that count belongs to the test. Tests that change config files, entitlement,
 * the file dialog hook or event subscriptions put them back in finally blocks.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Intuit.Ctg.Map;
using Intuit.Ctg.Map.UI;
using Intuit.Ctg.Wte.Kernel;
using Intuit.Ctg.Wte.Service.Entitlement;
using Intuit.Ctg.Wte.UseCase;
using Intuit.Ctg.Wte.UseCase.TaxReturn;
using IntuitTaxInterop;
using Xunit;

namespace TurboTax.Tests
{
    /// <summary>
    /// Menu and engine-command tests; most of them call Ui.NewUser before starting the program, and
    /// the crash theory runs the program in a separate process instead.
    /// </summary>
    public class EngineAndMenuTests
    {
        /// <summary>
        /// Event name the Help items publish on the event mediator; the help test subscribes by
        /// this exact string, so its URL list stays empty if the published name differs.
        /// </summary>
        private const string JumpToUrlRequested = "Intuit.Ctg.Wte.Kernel.ServiceEvents.JumpToUrlRequested";

        /// <summary>
        /// Looks up one of Main's menu items by name through Ui.Get; tests then drive it with
        /// PerformClick as a user's click would.
        /// </summary>
        private static ToolStripMenuItem Item(Main main, string name)
        {
            return Ui.Get<ToolStripMenuItem>(main, name);
        }

        /// <summary>
        /// Current display mode of the open return, read from Main's myTaxReturnDisplayMode, so
        /// tests can check which view a click left active.
        /// </summary>
        private static DisplayTaxReturnMode Mode(Main main)
        {
            return Ui.Get<DisplayTaxReturnMode>(main, "myTaxReturnDisplayMode");
        }

        /// <summary>
        /// Starts the program and clicks File &gt; New, so tests that need an open return begin
        /// with one.
        /// </summary>
        private static Main StartWithNewReturn()
        {
            Main main = Ui.Start();
            Item(main, "newTaxReturnToolStripMenuItem").PerformClick();
            return main;
        }

        /// <summary>Runs Main's idle handler (the engine handles what was posted) and returns what the engine recorded since <paramref name="from"/>.</summary>
        private static string EngineRecord(Main main, int from)
        {
            // Pumps pending window messages first, so posted clicks and command messages are
            // dispatched before the idle handler runs.
            Application.DoEvents();
            // Calls the idle handler directly instead of waiting for the loop to go idle, so the
            // engine handles what was posted before the record is read.
            Ui.Call(main, "Application_Idle", null, EventArgs.Empty);
            // Skip(from) keeps only lines added since the caller's count, e.g. a count of 12 taken
            // before the clicks drops the 12 older lines; the lines are joined with newlines so
            // tests can search them with Contains.
            return string.Join("\n", Ui.Get<List<string>>(AppManager.Instance(), "myRecord").Skip(from));
        }

        private static int EngineRecordCount()
        {
            // Take this before acting and pass it to EngineRecord as its starting point.
            return Ui.Get<List<string>>(AppManager.Instance(), "myRecord").Count;
        }

        /// <summary>Answers OK to the services' message boxes from now on and records what they say.</summary>
        private static List<string> ServicePrompts()
        {
            List<string> prompts = new List<string>();
            // Subscribes to the alert prompt command on the service command mediator; the handler
            // sets Result to OK so the service carries on as if the user confirmed, and returns
            // the same args as the command's answer.
            ServiceMediator.CommandMediator.Subscribe("Intuit.Ctg.Wte.Kernel.ServiceCommands.AlertPrompt", (sender, e) =>
            {
                // Keeps the prompt text the service shows; tests compare on it, often only on the
                // part before the first colon.
                prompts.Add(((AlertEventArgs)e).Prompt);
                ((AlertEventArgs)e).Result = DialogResult.OK;
                return e;
            });
            return prompts;
        }

        /// <summary>Runs the body with a changed copy of a product configuration file beside the program, then restores it.</summary>
        private static void WithConfig(string name, Func<string, string> change, Action body)
        {
            // The Config folder under the test's base directory, where the running program's
            // configuration sits.
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", name);
            // The original text is kept so the finally block can write it back whether the body
            // passes or fails.
            string shipped = File.ReadAllText(path);
            // The change function receives the whole file text and returns the replacement; the
            // edited file is in place before body starts.
            File.WriteAllText(path, change(shipped));
            try
            {
                body();
            }
            finally
            {
                // Restores the shipped text even after a failed assertion, so later tests read the
                // original configuration.
                File.WriteAllText(path, shipped);
            }
        }

        private static void WithEdition(string edition, Action body)
        {
            // Replaces the Edition value, whatever is quoted, e.g. value="Deluxe" becomes
            // value="Premier"; if the pattern matches nothing, the file is rewritten unchanged and
            // the body runs under the shipped edition.
            WithConfig("ProductAttributes.xml", s => Regex.Replace(s, "key=\"Edition\" value=\"[^\"]*\"", "key=\"Edition\" value=\"" + edition + "\""), body);
        }

        /// <summary>
        /// Three filing items must each leave split view for the interview; the other eight items
        /// only post engine commands, and every expected command id must appear in the engine
        /// record.
        /// </summary>
        [Fact]
        public void EngineItemsPostTheirCommandIdsAndFinalReviewAndFilingReturnToTheInterview()
        {
            Ui.NewUser();
            Ui.Run(() =>
            {
                Main main = StartWithNewReturn();
                // Count taken after File > New, so commands from startup and the new return are
                // not searched.
                int from = EngineRecordCount();
                foreach (string item in new[] { "finalReviewToolStripMenuItem", "fileElectronicallyToolStripMenuItem", "checkElectronicFilingStatusToolStripMenuItem" })
                {
                    // Split view is entered again before each item, so each click is seen leaving
                    // InterviewFormsMode.
                    Item(main, "splitViewToolStripMenuItem").PerformClick();
                    Assert.Equal(DisplayTaxReturnMode.InterviewFormsMode, Mode(main));
                    Item(main, item).PerformClick();
                    Assert.Equal(DisplayTaxReturnMode.InterviewMode, Mode(main));
                }
                foreach (string item in new[] { "printTestPageToolStripMenuItem", "fromAccountingSoftwareToolStripMenuItem", "saveToPDFMenuItem",
                    "printElectronicFilingFormsToolStripMenuItem", "printElectronicFilingPostmarkToolStripMenuItem", "showElectronicFilingStatusHistoryToolStripMenuItem",
                    "showElectronicFilingCustomerServiceMessagesToolStripMenuItem", "alternateElectronicFilingStatusToolStripMenuItem" })
                {
                    Item(main, item).PerformClick();
                }
                // A single idle pass handles every command posted by the eleven clicks.
                string engine = EngineRecord(main, from);
                // Eleven ids for eleven clicks; matching the id followed by " (" keeps 10021 from
                // matching the start of a longer number such as 100210.
                foreach (int id in new[] { 10021, 12081, 12082, 10035, 22526, 20032, 12088, 12089, 12091, 12090, 12092 })
                {
                    Assert.Contains("PostCommandMessage " + id + " (", engine);
                }
                main.Close();
            });
        }

        /// <summary>
        /// The show item opens the window only while allowing is on; turning allowing off hides an
        /// open window, and turning it on again shows it without another show click.
        /// </summary>
        [Fact]
        public void TaxDebugWindowShowsOnlyWhileEnabledAndEnablingShowsIt()
        {
            Ui.NewUser();
            Ui.Run(() =>
            {
                Main main = Ui.Start();
                // Looks for a visible open form by its title, so a window that is hidden but still
                // open counts as not shown.
                Func<bool> shown = () => Application.OpenForms.Cast<Form>().Any(f => f.Text == "Tax Debug Window" && f.Visible);
                Item(main, "showTaxDebugWindowToolStripMenuItem").PerformClick();
                // Passing here requires allowing to start enabled, since show works before any
                // allow click.
                Assert.True(shown());
                Item(main, "allowTaxDebugWindowToolStripMenuItem").PerformClick();
                Assert.False(shown());
                Item(main, "showTaxDebugWindowToolStripMenuItem").PerformClick();
                Assert.False(shown());
                Item(main, "allowTaxDebugWindowToolStripMenuItem").PerformClick();
                Assert.True(shown());
                main.Close();
            });
        }

        [Fact]
        public void OrderHistoryTheUpdateItemsAndDownloadStateShowTheirServiceDialogs()
        {
            Ui.NewUser();
            Ui.Run(() =>
            {
                Main main = StartWithNewReturn();
                // Subscribed after the return is made, so prompts from startup and File > New are
                // not counted.
                List<string> prompts = ServicePrompts();
                // Collects the dialogs raised during the clicks separately from the mediator
                // prompts.
                List<string> dialogs = Ui.AnswerDialogs(() =>
                {
                    foreach (string item in new[] { "orderSummaryToolStripMenuItem", "oneclickUpdatesToolStripMenuItem", "updateHistoryToolStripMenuItem",
                        "connectionPreferencesToolStripMenuItem", "downloadStateToolStripMenuItem" })
                    {
                        Item(main, item).PerformClick();
                    }
                });
                // Compares only the text before the first colon of each prompt, in click order;
                // e.g. "Download State: California" counts as "Download State".
                Assert.Equal(new[] { "Order History", "Check for Updates", "Installed Updates", "Updater Preferences", "Download State" }, prompts.Select(p => p.Split(':')[0]));
                // Of the five items, only Download State also raises a dialog besides its prompt.
                Assert.Equal(new[] { "Download State" }, dialogs);
                main.Close();
            });
        }

        [Fact]
        public void EngineMessagesReachMainSessionDataClosesTheReturnAndExitEndsTheProgram()
        {
            Ui.NewUser();
            Ui.Run(() =>
            {
                Main main = StartWithNewReturn();
                int from = EngineRecordCount();
                // Posts straight to the engine, bypassing the menus; the host's handling shows in
                // the record and switches the display to TRM.
                AppManager.Instance().PostCommandMessage((uint)AppCodes.APP_CMD_MSG_SESSION_DATA_RECEIVED);
                Assert.Contains("(Session Data Received) handled by the host", EngineRecord(main, from));
                Assert.Equal(DisplayTaxReturnMode.TRM, Mode(main));
                AppManager.Instance().PostCommandMessage((uint)AppCodes.APP_CMD_MSG_EXIT);
                // Handles the exit message; the DoEvents below then runs the File > Exit that Main
                // posts, after which the form must be disposed.
                EngineRecord(main, from);
                Application.DoEvents(); // Main answers the exit message by a posted File > Exit
                Assert.True(main.IsDisposed);
            });
        }

        [Fact]
        public void TaxSummaryAndHistoryFallBackToTheEngineWhenTheFormsViewCannotShowThem()
        {
            Ui.NewUser();
            Ui.Run(() =>
            {
                Main main = StartWithNewReturn();
                int from = EngineRecordCount();
                // With a new return in its starting view, Summary and History are both handed to
                // the engine, as commands 10020 and 10024 in the record.
                Item(main, "taxSummaryToolStripMenuItem").PerformClick();
                Item(main, "taxHistoryToolStripMenuItem").PerformClick();
                string engine = EngineRecord(main, from);
                Assert.Contains("PostCommandMessage 10020 (Tax Summary)", engine);
                Assert.Contains("PostCommandMessage 10024 (Tax History)", engine);
                main.Close();
            });
        }

        [Fact]
        public void InFormsModeTheFormsViewShowsTheTaxSummaryAndTheHistoryOfATransferredReturn()
        {
            Ui.NewUser();
            // Saved so the finally block can restore the shared static file dialog hook.
            Func<FileDialog, DialogResult> fileDialog = TaxReturnUseCaseController.ShowFileDialog;
            // Entitlement is a shared singleton, so it is set to paid only for this test and reset
            // in finally.
            EntitlementService.Instance.IsPaid = true;
            try
            {
                Ui.Run(() =>
                {
                    Main main = StartWithNewReturn();
                    Item(main, "formsViewToolStripMenuItem").PerformClick();
                    Assert.Equal(DisplayTaxReturnMode.FormsMode, Mode(main));
                    int from = EngineRecordCount();
                    Item(main, "taxSummaryToolStripMenuItem").PerformClick();
                    Item(main, "taxHistoryToolStripMenuItem").PerformClick(); // no prior-year return: the engine's
                    string engine = EngineRecord(main, from);
                    // In forms mode the summary is shown by the forms view, so no 10020 reaches
                    // the engine, while history still goes to the engine.
                    Assert.DoesNotContain("10020", engine);
                    Assert.Contains("PostCommandMessage 10024 (Tax History)", engine);
                    // Transferred from a prior-year return, the return has a history the forms view shows.
                    TaxReturnUseCaseController.ShowFileDialog = d =>
                    {
                        // The replaced hook answers every file dialog with prior.tax in the user
                        // folder, so Save As writes there and the transfer reads the same file
                        // back.
                        d.FileName = Path.Combine(Ui.UserFolder, "prior.tax");
                        return DialogResult.OK;
                    };
                    // Save As comes first so the transfer has a prior-year file to read.
                    Item(main, "fileSaveAsMenuItem").PerformClick();
                    Item(main, "transferTaxReturnToolStripMenuItem").PerformClick();
                    // Count taken again so the earlier 10024 is not matched.
                    from = EngineRecordCount();
                    Item(main, "taxHistoryToolStripMenuItem").PerformClick();
                    Assert.DoesNotContain("10024", EngineRecord(main, from));
                });
            }
            finally
            {
                EntitlementService.Instance.IsPaid = false;
                TaxReturnUseCaseController.ShowFileDialog = fileDialog;
            }
        }

        [Fact]
        public void HelpItemsEachPublishAJumpToTheirOwnDestination()
        {
            Ui.NewUser();
            List<string> urls = new List<string>();
            EventHandler jump = (sender, e) => urls.Add(((JumpToUrlEventArgs)e).DestinationUrl);
            // Subscribed before the program starts and removed in finally, since the event
            // mediator outlives this test.
            ServiceMediator.EventMediator.Subscribe(JumpToUrlRequested, jump);
            try
            {
                Ui.Run(() =>
                {
                    Main main = Ui.Start();
                    Item(main, "irsPublicationsToolStripMenuItem").PerformClick();
                    Item(main, "ServiceAndSupportToolStripMenuItem").PerformClick(); // by its Tag
                    main.Close();
                });
            }
            finally
            {
                ServiceMediator.EventMediator.Unsubscribe(JumpToUrlRequested, jump);
            }
            // Checked after Ui.Run returns; Distinct tolerates the same jump being recorded more
            // than once, and two distinct values show the two items have different destinations.
            Assert.Equal(2, urls.Distinct().Count());
        }

        [Fact]
        public void UpgradeOffersThePurchaseOfTheNextEditionUp()
        {
            Ui.NewUser();
            // Declared outside Ui.Run so the prompts can be checked after the program has closed.
            List<string> prompts = null;
            Ui.Run(() =>
            {
                Main main = StartWithNewReturn();
                prompts = ServicePrompts();
                // Four editions but three expected prompts: Basic, Deluxe and Premier each offer
                // the next edition, and HomeAndBusiness, the last, produces none.
                foreach (string edition in new[] { "Basic", "Deluxe", "Premier", "HomeAndBusiness" })
                {
                    // The edition file is restored after each click, so the program must read the
                    // edition when the item is clicked rather than only at startup.
                    WithEdition(edition, () => Item(main, "upgradeToolStripMenuItem").PerformClick());
                }
                main.Close();
            });
            Assert.Equal(3, prompts.Count);
            Assert.Contains("upgrade to Deluxe", prompts[0]);
            Assert.Contains("upgrade to Premier", prompts[1]);
            Assert.Contains("upgrade to HomeAndBusiness", prompts[2]);
        }

        [Fact]
        public void SmallBusinessEditionHidesTheImportChoicesPostsImportShowsTheCalculatorAndQueuesCaliforniaForms()
        {
            // Runs once as SmallBusiness and once as Deluxe, each with a new user; every assertion
            // is written as business or its negation, so both passes check the same rules.
            foreach (bool business in new[] { true, false })
            {
                Ui.NewUser();
                // The edition file is rewritten before Ui.Run, so the program starts under that
                // edition.
                WithEdition(business ? "SmallBusiness" : "Deluxe", () => Ui.Run(() =>
                {
                    Main main = StartWithNewReturn();
                    ToolStripMenuItem file = Item(main, "fileToolStripMenuItem");
                    ToolStripMenuItem import = Item(main, "importMenuItem");
                    file.ShowDropDown();
                    // The business edition must hide every Import choice, and Deluxe must make
                    // every one available; an empty submenu would pass trivially.
                    Assert.All(import.DropDownItems.Cast<ToolStripItem>(), item => Assert.Equal(!business, item.Available));
                    int from = EngineRecordCount();
                    import.PerformClick();
                    // Only the business edition lets the engine handle Import, seen as command
                    // 22300 in the record.
                    Assert.Equal(business, EngineRecord(main, from).Contains("Command 22300 (Import) handled by the engine"));
                    // The calculator button is visible only in the business edition.
                    Assert.Equal(business, Ui.Get<Control>(main, "buttonCalculator").Visible);
                    file.HideDropDown();
                    // Prompt capture starts here, so only the California prompt is counted;
                    // Assert.Single fails on zero prompts or on more than one.
                    List<string> prompts = ServicePrompts();
                    Item(main, "installCaliforniaToolStripMenuItem").PerformClick();
                    Assert.Contains(business ? "Requested: California Form 100 (Corporation)" : "Download State: California", Assert.Single(prompts));
                    main.Close();
                }));
            }
        }

        [Fact]
        public void HelpItemWithoutDestinationIsHiddenWhenTheMenuFirstShows()
        {
            Ui.NewUser();
            // Deletes the opening tag of the Tax Topic Videos entry (the whole entry if it is
            // self-closing), so that item has no destination.
            WithConfig("WntaConfiguration.xml", s => Regex.Replace(s, "<Item Text=\"Tax Topic Videos\"[^>]*>", string.Empty), () => Ui.Run(() =>
            {
                Main main = Ui.Start();
                ToolStripMenuItem help = Item(main, "helpToolStripMenuItem");
                bool? videos = null, publications = null;
                string about = null;
                // Added after any Opening handlers attached earlier, so it runs after them and
                // captures the state they leave as the menu first shows.
                help.DropDown.Opening += (sender, e) =>
                {
                    videos = Item(main, "TaxTopicVideosToolStripMenuItem").Available;
                    publications = Item(main, "irsPublicationsToolStripMenuItem").Available;
                    about = Item(main, "aboutToolStripMenuItem").Text;
                };
                help.ShowDropDown();
                Assert.False(videos);
                Assert.True(publications);
                // The About text is captured at the same moment and must already carry the product
                // name and year.
                Assert.Equal("About Tax Return Deluxe 2023...", about);
                help.HideDropDown();
                main.Close();
            }));
        }

        /// <summary>
        /// Runs the program in a child process (its unhandled-exception path ends the process), clicks the Debug &gt;
        /// ProblemReporter item once the window shows, and reads the report it leaves.
        /// </summary>
        [Theory]
        [InlineData("crashManagedToolStripMenuItem", "System.InvalidProgramException", "TurboTax.Main.CrashApplication")]
        [InlineData("crashManagedbackgroundToolStripMenuItem", "System.InvalidProgramException", "TurboTax.Main.CrashApplication")]
        [InlineData("crashUnmanagedToolStripMenuItem", "System.Runtime.InteropServices.SEHException", "TurboTax.Main.crashUnmanagedToolStripMenuItem_Click")]
        public void CrashItemsWriteAProblemReportAndEndTheProgram(string item, string exception, string thrownIn)
        {
            // Launcher source compiled at run time. It starts the program's own entry point
            // through reflection and, on the first Idle after Main is visible, clicks the item
            // named by args[0]; the clicked flag makes that happen once. An exception from the
            // click is passed to Application.OnThreadException.
            const string Launcher = @"using System; using System.Linq; using System.Reflection; using System.Windows.Forms;
static class CrashLauncher {
  [STAThread] static void Main(string[] args) {
    bool clicked = false;
    Application.Idle += delegate {
      TurboTax.Main main = Application.OpenForms.OfType<TurboTax.Main>().FirstOrDefault();
      if (clicked || main == null || !main.Visible) return;
      clicked = true;
      ToolStripItem crash = (ToolStripItem)typeof(TurboTax.Main).GetField(args[0], BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main);
      try { crash.PerformClick(); } catch (Exception ex) { Application.OnThreadException(ex); } // as the message loop routes a click's exception
    };
    typeof(TurboTax.Main).Assembly.GetType(""TurboTax.Program"").GetMethod(""Main"", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new string[0] });
  }
}";
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string exe = Path.Combine(bin, "CrashLauncher.exe");
            // Each item gets its own config home under the user folder, so the single report found
            // afterwards belongs to this run.
            string home = Path.Combine(Ui.UserFolder, item);
            try
            {
                File.WriteAllText(exe + ".cs", Launcher);
                // The launcher needs a copy of the program's .config beside it, because a .NET
                // process reads the config file named after its own executable.
                File.Copy(Path.Combine(bin, "TurboTax.exe.config"), exe + ".config", true);
                // Compiles with Mono's C# compiler in the bin folder, referencing the program
                // assembly; a non-zero exit code fails the test before anything runs.
                using (Process mcs = Process.Start(new ProcessStartInfo("mcs", "-nologo -r:TurboTax.exe -r:System.Windows.Forms.dll -out:CrashLauncher.exe CrashLauncher.exe.cs") { WorkingDirectory = bin, UseShellExecute = false }))
                {
                    mcs.WaitForExit();
                    Assert.Equal(0, mcs.ExitCode);
                }
                // Runs the launcher under mono with XDG_CONFIG_HOME pointing at the per-item
                // folder, which is where the report is looked for below.
                ProcessStartInfo start = new ProcessStartInfo("mono", "CrashLauncher.exe " + item) { WorkingDirectory = bin, UseShellExecute = false };
                start.EnvironmentVariables["XDG_CONFIG_HOME"] = home;
                using (Process program = Process.Start(start))
                {
                    // Waits up to 60000 ms; a program that has not ended is killed so it does not
                    // keep running, and the test then fails.
                    bool ended = program.WaitForExit(60000);
                    if (!ended)
                    {
                        program.Kill();
                    }
                    Assert.True(ended, "The program did not end.");
                }
                // Single fails unless exactly one problem-*.txt exists; the report must name the
                // exception type and the method it was thrown in.
                string report = File.ReadAllText(Directory.GetFiles(Path.Combine(home, "TurboTax", "Reports"), "problem-*.txt").Single());
                Assert.Contains("Exception: " + exception, report);
                Assert.Contains(thrownIn, report);
            }
            finally
            {
                // Removes the launcher files even when compiling or running fails; the report
                // folder is left in place.
                foreach (string file in new[] { exe, exe + ".cs", exe + ".config" })
                {
                    File.Delete(file);
                }
            }
        }
    }
}
