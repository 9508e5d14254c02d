/*
 * Tests command-line and view-model classes without showing WPF windows. Answer subscribes
 * handlers to the mediator that answer the recovery dialog and the confirm alert and record the
 * open request. OpenAtStart then runs CommandLineArguments and reduces what it asked to open to
 * one word or a file name. The constructor registers the data-model service first, because
 * CommandLineArguments looks up the autosave through it. The remaining tests check K1 validation
 * results, the URL list and the splash background against the files deployed next to the test
 * assembly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Input;
using System.Xml.Linq;
using Intuit.Ctg.Map.Factory;
using Intuit.Ctg.Map.UI;
using Intuit.Ctg.Wte.Kernel;
using Intuit.Ctg.Wte.Service.Print;
using Intuit.Ctg.Wte.Service.TaxDataModel;
using Intuit.Ctg.Wte.UseCase;
using TurboTax.ViewModel;
using Xunit;

namespace TurboTax.Tests
{
    /// <summary>
    /// The classes from the WPF version, through the parts of their code that touch no WPF type (WPF does not load
    /// under Mono, so FunctionalTestHTTPListener, whose field holds the WPF main window, is not tested here).
    /// </summary>
    public class WpfEraTests
    {
        private readonly List<string> myPrompts = new List<string>();
        /// <summary>
        /// Set by the OpenTaxReturn handler; stays null when nothing was asked to open.
        /// </summary>
        private OpenTaxReturnEventArgs myOpened;

        public WpfEraTests()
        {
            // As the host does at start, so that CommandLineArguments finds the autosave probe.
            Ioc.Register<ITaxDataModelService>(TaxDataModelService.Instance);
        }

        /// <summary>Answers the recovery dialog and the "are you sure" alert, and records what is asked to open.</summary>
        private void Answer(bool recover, DialogResult sure)
        {
            // Cleared so each call's result and prompts reflect that call only.
            myPrompts.Clear();
            myOpened = null;
            // The recovery dialog is answered with the bool passed in.
            ServiceMediator.CommandMediator.Subscribe("Intuit.Ctg.Wte.Kernel.ServiceCommands.DialogPrompt", (s, e) => { myPrompts.Add("recover?"); return recover; });
            UseCaseMeditor.CommandMediator.Subscribe("Intuit.Ctg.Wte.UseCase.Commands.AlertPrompt", (s, e) => { myPrompts.Add("sure?"); ((AlertEventArgs)e).Result = sure; return e; });
            UseCaseMeditor.CommandMediator.Subscribe("Intuit.Ctg.Wte.UseCase.Commands.OpenTaxReturn", (s, e) => { myOpened = (OpenTaxReturnEventArgs)e; return null; });
        }

        /// <summary>Processes the arguments as at start; "recovery", the file opened, or "nothing".</summary>
        private string OpenAtStart(bool recover, DialogResult sure, params string[] args)
        {
            Answer(recover, sure);
            new CommandLineArguments(args).ProcessCommandLineArguments();
            // For example, no request gives "nothing", a request carrying Recovery gives
            // "recovery", otherwise the requested file name.
            return myOpened == null ? "nothing" : myOpened.Recovery != null ? "recovery" : myOpened.FileName;
        }

        private static string NewReturnFile()
        {
            // The file must exist; a missing file opens nothing.
            string file = Path.Combine(Ui.UserFolder, "Jones.tax2023");
            File.WriteAllText(file, "return");
            return file;
        }

        [Fact]
        public void AutosaveIsRecoveredSilentlyOnceThenOnlyAfterAskingAndMayBeDeclined()
        {
            Ui.NewUser();
            string autosave = Path.Combine(Ui.AppFolder, "Autosave", "autosave.txt");
            Directory.CreateDirectory(Path.GetDirectoryName(autosave));
            // The autosave record holds the path of the autosaved return, which the recovery
            // prompt shows.
            File.WriteAllText(autosave, @"C:\Returns\Smith.tax2023");
            string file = NewReturnFile();

            // First start with an autosave present: it recovers without asking.
            Assert.Equal("recovery", OpenAtStart(false, DialogResult.Yes));
            Assert.Empty(myPrompts);
            // From then on it asks; answering true recovers.
            Assert.Equal("recovery", OpenAtStart(true, DialogResult.Yes));
            Assert.Equal(new[] { "recover?" }, myPrompts);
            // Declining with "sure" answered No still recovers.
            Assert.Equal("recovery", OpenAtStart(false, DialogResult.No));
            // With a file argument, declining and confirming opens the file; myPrompts holds only
            // this call's two prompts.
            Assert.Equal(file, OpenAtStart(false, DialogResult.Yes, file));
            Assert.Equal(new[] { "recover?", "sure?" }, myPrompts);

            // The prompt builder is private, so it is called by reflection.
            string prompt = (string)Ui.Call(new CommandLineArguments(new string[0]), "BuildTaxReturnRecoveryContent",
                TaxDataModelService.Instance.GetRecoveryTaxReturnProjectContext());
            Assert.Contains("Smith.tax2023", prompt);
            // The prompt dates the autosave by the file's last write time in this long format.
            Assert.Contains("Autosaved on: " + File.GetLastWriteTime(autosave).ToString("dddd MMMM dd, yyyy"), prompt);
        }

        [Fact]
        public void TheFirstArgumentNamingAFileIsOpened()
        {
            Ui.NewUser();
            string file = NewReturnFile();
            // The /auto: argument is skipped and the first argument naming a file opens.
            Assert.Equal(file, OpenAtStart(false, DialogResult.No, "/auto:script.txt", file));
            Assert.Equal("nothing", OpenAtStart(false, DialogResult.No, Path.Combine(Ui.UserFolder, "missing.tax2023")));
            Assert.Empty(myPrompts);
        }

        [Fact]
        public void TheAutomationScriptIsTheFirstAutoArgument()
        {
            // The prefix matches in any letter case and the first match wins; with none, the
            // result is an empty string.
            Assert.Equal("run.txt", new CommandLineArguments(new[] { "a.tax2023", "/AUTO:run.txt", "/auto:other.txt" }).GetAutomationScript());
            Assert.Equal(string.Empty, new CommandLineArguments(new[] { "a.tax2023" }).GetAutomationScript());
        }

        [Fact]
        public void AsACommandTheArgumentsAreProcessedOnce()
        {
            Ui.NewUser();
            string file = NewReturnFile();
            // Used as an ICommand: executable until run once, then not, with a single
            // CanExecuteChanged.
            ICommand command = new CommandLineArguments(new[] { file });
            int changes = 0;
            command.CanExecuteChanged += delegate { changes++; };
            Answer(false, DialogResult.No);

            Assert.True(command.CanExecute(null));
            command.Execute(null);
            Assert.Equal(file, myOpened.FileName);
            Assert.False(command.CanExecute(null));
            Assert.Equal(1, changes);
        }

        [Fact]
        public void K1ValidationResultsOfTheOpenReturnAreParsedOrAnErrorIsShown()
        {
            Ui.NewUser();
            Ui.Run(() =>
            {
                Main main = Ui.Start();
                ToolStripItem newReturn = Ui.Get<ToolStripItem>(main, "newTaxReturnToolStripMenuItem");
                newReturn.PerformClick();
                // One result for the open return, matching the print service's value as form set
                // and result joined by a colon.
                K1AttribsValidationResult result = Assert.Single(new ValidateK1AttribsViewModel().Results);
                Assert.Equal(Ioc.Resolve<IPdfPrintService>().K1AttribValidationResult, result.FormSetId + ":" + result.ValidationResult);
                Assert.False(result.HasError);
                newReturn.PerformClick(); // with a return open: closes it
                // With no return open, the single result is an error.
                K1AttribsValidationResult error = Assert.Single(new ValidateK1AttribsViewModel().Results);
                Assert.StartsWith("Error - Could not validate K1 Attributes.", error.ValidationResult);
            });
        }

        [Fact]
        public void TheUrlsInUseAreTheUrlConfigKeysWithTheirUrls()
        {
            // Key=value pairs of every entry in the deployed Url.Config, in file order; the view
            // model must list the same pairs in the same order.
            IEnumerable<string> shipped = XDocument.Load(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Url.Config"))
                .Descendants("entry").Select(e => (string)e.Attribute("key") + "=" + (string)e.Attribute("value"));
            List<string> shown = new DebugDisplayUrlsUsedViewModel().URLItems.Select(i => i.Key + "=" + i.URL).ToList();
            Assert.Equal(shipped, shown);
            Assert.Contains("Help.Support=https://www.example.com/support", shown);
        }

        [Fact]
        public void TheSplashBackgroundFollowsTheProductFamily()
        {
            string attributes = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "ProductAttributes.xml");
            // The test rewrites a deployed file, so its text is kept for the finally block to
            // write back.
            string shipped = File.ReadAllText(attributes);
            try
            {
                SplashScreenViewModel individual = new SplashScreenViewModel();
                // Swapping the individual form id for the business one switches the product
                // family; the second view model reads the rewritten file.
                File.WriteAllText(attributes, shipped.Replace("TTForm1040", "TTForm1120"));
                SplashScreenViewModel business = new SplashScreenViewModel();

                Assert.Equal("/TurboTax;component/Images/ttwin_individual_splash.png", individual.BackgroundSource);
                Assert.Equal("/TurboTax;component/Images/ttwin_business_splash.png", business.BackgroundSource);
            }
            finally
            {
                File.WriteAllText(attributes, shipped);
            }
        }
    }
}
