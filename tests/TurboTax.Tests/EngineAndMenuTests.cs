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
using IntuitTaxInterop;
using Xunit;

namespace TurboTax.Tests
{
    public class EngineAndMenuTests
    {
        private const string JumpToUrlRequested = "Intuit.Ctg.Wte.Kernel.ServiceEvents.JumpToUrlRequested";

        private static ToolStripMenuItem Item(Main main, string name)
        {
            return Ui.Get<ToolStripMenuItem>(main, name);
        }

        private static DisplayTaxReturnMode Mode(Main main)
        {
            return Ui.Get<DisplayTaxReturnMode>(main, "myTaxReturnDisplayMode");
        }

        private static Main StartWithNewReturn()
        {
            Main main = Ui.Start();
            Item(main, "newTaxReturnToolStripMenuItem").PerformClick();
            return main;
        }

        /// <summary>Runs Main's idle handler (the engine handles what was posted) and returns what the engine recorded since <paramref name="from"/>.</summary>
        private static string EngineRecord(Main main, int from)
        {
            Application.DoEvents();
            Ui.Call(main, "Application_Idle", null, EventArgs.Empty);
            return string.Join("\n", Ui.Get<List<string>>(AppManager.Instance(), "myRecord").Skip(from));
        }

        private static int EngineRecordCount()
        {
            return Ui.Get<List<string>>(AppManager.Instance(), "myRecord").Count;
        }

        /// <summary>Runs the body with a changed copy of a product configuration file beside the program, then restores it.</summary>
        private static void WithConfig(string name, Func<string, string> change, Action body)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", name);
            string shipped = File.ReadAllText(path);
            File.WriteAllText(path, change(shipped));
            try
            {
                body();
            }
            finally
            {
                File.WriteAllText(path, shipped);
            }
        }

        private static void WithEdition(string edition, Action body)
        {
            WithConfig("ProductAttributes.xml", s => Regex.Replace(s, "key=\"Edition\" value=\"[^\"]*\"", "key=\"Edition\" value=\"" + edition + "\""), body);
        }

        [Fact]
        public void EngineItemsPostTheirCommandIdsAndFinalReviewReturnsToTheInterview()
        {
            Ui.NewUser();
            Ui.Run(() =>
            {
                Main main = StartWithNewReturn();
                Item(main, "splitViewToolStripMenuItem").PerformClick();
                Assert.Equal(DisplayTaxReturnMode.InterviewFormsMode, Mode(main));
                int from = EngineRecordCount();
                Item(main, "finalReviewToolStripMenuItem").PerformClick();
                Item(main, "toolStripMenuItem8").PerformClick(); // Print Test Page
                Item(main, "fromAccountingSoftwareToolStripMenuItem").PerformClick();
                string engine = EngineRecord(main, from);
                Assert.Equal(DisplayTaxReturnMode.InterviewMode, Mode(main));
                Assert.Contains("Command 10021 (Final Review) handled by the engine", engine);
                Assert.Contains("Command 10035 (Print Test Page) handled by the engine", engine);
                Assert.Contains("Command 22526 (Import from Accounting Software) handled by the engine", engine);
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
                AppManager.Instance().PostCommandMessage((uint)AppCodes.APP_CMD_MSG_SESSION_DATA_RECEIVED);
                Assert.Contains("(Session Data Received) handled by the host", EngineRecord(main, from));
                Assert.Equal(DisplayTaxReturnMode.TRM, Mode(main));
                AppManager.Instance().PostCommandMessage((uint)AppCodes.APP_CMD_MSG_EXIT);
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
                Item(main, "taxSummaryToolStripMenuItem").PerformClick();
                Item(main, "taxHistoryToolStripMenuItem").PerformClick();
                string engine = EngineRecord(main, from);
                Assert.Contains("PostCommandMessage 10020 (Tax Summary)", engine);
                Assert.Contains("PostCommandMessage 10024 (Tax History)", engine);
                main.Close();
            });
        }

        [Fact]
        public void InFormsModeTheFormsViewShowsTheTaxSummaryAndOnlyHistoryGoesToTheEngine()
        {
            Ui.NewUser();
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
                    Assert.DoesNotContain("10020", engine);
                    Assert.Contains("PostCommandMessage 10024 (Tax History)", engine);
                    main.Close();
                });
            }
            finally
            {
                EntitlementService.Instance.IsPaid = false;
            }
        }

        [Fact]
        public void HelpItemsPublishJumpToUrlRequestedWithTheirConfiguredDestination()
        {
            Ui.NewUser();
            List<string> urls = new List<string>();
            EventHandler jump = (sender, e) => urls.Add(((JumpToUrlEventArgs)e).DestinationUrl);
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
            Assert.Equal(new[] { "https://www.example.com/help/irs-publications", "https://www.example.com/support" }, urls);
        }

        [Fact]
        public void UpgradeOffersThePurchaseOfTheNextEditionUp()
        {
            Ui.NewUser();
            List<string> prompts = new List<string>();
            Ui.Run(() =>
            {
                Main main = StartWithNewReturn();
                ServiceMediator.CommandMediator.Subscribe("Intuit.Ctg.Wte.Kernel.ServiceCommands.AlertPrompt", (sender, e) =>
                {
                    prompts.Add(((AlertEventArgs)e).Prompt);
                    ((AlertEventArgs)e).Result = DialogResult.OK;
                    return e;
                });
                foreach (string edition in new[] { "Basic", "Deluxe", "Premier", "HomeAndBusiness" })
                {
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
        public void SmallBusinessEditionHidesTheImportChoicesPostsImportAndShowsTheCalculator()
        {
            foreach (bool business in new[] { true, false })
            {
                Ui.NewUser();
                WithEdition(business ? "SmallBusiness" : "Deluxe", () => Ui.Run(() =>
                {
                    Main main = StartWithNewReturn();
                    ToolStripMenuItem file = Item(main, "fileToolStripMenuItem");
                    ToolStripMenuItem import = Item(main, "importMenuItem");
                    file.ShowDropDown();
                    Assert.All(import.DropDownItems.Cast<ToolStripItem>(), item => Assert.Equal(!business, item.Available));
                    int from = EngineRecordCount();
                    import.PerformClick();
                    Assert.Equal(business, EngineRecord(main, from).Contains("Command 22300 (Import) handled by the engine"));
                    Assert.Equal(business, Ui.Get<Control>(main, "buttonCalculator").Visible);
                    file.HideDropDown();
                    main.Close();
                }));
            }
        }

        [Fact]
        public void HelpItemWithoutDestinationIsHiddenWhenTheMenuFirstShows()
        {
            Ui.NewUser();
            WithConfig("WntaConfiguration.xml", s => Regex.Replace(s, "<Item Text=\"Tax Topic Videos\"[^>]*>", string.Empty), () => Ui.Run(() =>
            {
                Main main = Ui.Start();
                ToolStripMenuItem help = Item(main, "helpToolStripMenuItem");
                bool? videos = null, publications = null;
                string about = null;
                help.DropDown.Opening += (sender, e) =>
                {
                    videos = Item(main, "TaxTopicVideosToolStripMenuItem").Available;
                    publications = Item(main, "irsPublicationsToolStripMenuItem").Available;
                    about = Item(main, "aboutToolStripMenuItem").Text;
                };
                help.ShowDropDown();
                Assert.False(videos);
                Assert.True(publications);
                Assert.Equal("About Tax Return Deluxe 2023...", about);
                help.HideDropDown();
                main.Close();
            }));
        }

        /// <summary>
        /// Runs the program in a child process (its unhandled-exception path ends the process), clicks Debug &gt;
        /// ProblemReporter &gt; Crash Managed once the window shows, and reads the report it leaves.
        /// </summary>
        [Fact]
        public void CrashManagedWritesAProblemReportAndEndsTheProgram()
        {
            const string Launcher = @"using System; using System.Linq; using System.Reflection; using System.Windows.Forms;
static class CrashLauncher {
  [STAThread] static void Main() {
    bool clicked = false;
    Application.Idle += delegate {
      TurboTax.Main main = Application.OpenForms.OfType<TurboTax.Main>().FirstOrDefault();
      if (clicked || main == null || !main.Visible) return;
      clicked = true;
      ToolStripItem crash = (ToolStripItem)typeof(TurboTax.Main).GetField(""crashManagedToolStripMenuItem"", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(main);
      try { crash.PerformClick(); } catch (Exception ex) { Application.OnThreadException(ex); } // as the message loop routes a click's exception
    };
    typeof(TurboTax.Main).Assembly.GetType(""TurboTax.Program"").GetMethod(""Main"", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new object[] { new string[0] });
  }
}";
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string exe = Path.Combine(bin, "CrashLauncher.exe");
            string home = Path.Combine(Ui.UserFolder, "crash");
            try
            {
                File.WriteAllText(exe + ".cs", Launcher);
                File.Copy(Path.Combine(bin, "TurboTax.exe.config"), exe + ".config", true);
                using (Process mcs = Process.Start(new ProcessStartInfo("mcs", "-nologo -r:TurboTax.exe -r:System.Windows.Forms.dll -out:CrashLauncher.exe CrashLauncher.exe.cs") { WorkingDirectory = bin, UseShellExecute = false }))
                {
                    mcs.WaitForExit();
                    Assert.Equal(0, mcs.ExitCode);
                }
                ProcessStartInfo start = new ProcessStartInfo("mono", "CrashLauncher.exe") { WorkingDirectory = bin, UseShellExecute = false };
                start.EnvironmentVariables["XDG_CONFIG_HOME"] = home;
                using (Process program = Process.Start(start))
                {
                    bool ended = program.WaitForExit(60000);
                    if (!ended)
                    {
                        program.Kill();
                    }
                    Assert.True(ended, "The program did not end.");
                }
                string report = File.ReadAllText(Directory.GetFiles(Path.Combine(home, "TurboTax", "Reports"), "problem-*.txt").Single());
                Assert.Contains("Exception: System.InvalidProgramException", report);
                Assert.Contains("TurboTax.Main.CrashApplication", report);
            }
            finally
            {
                foreach (string file in new[] { exe, exe + ".cs", exe + ".config" })
                {
                    File.Delete(file);
                }
            }
        }
    }
}
