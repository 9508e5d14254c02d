/*
 * Holds the launch arguments and, when run once as a command, decides which return to open at
 * startup. ProcessCommandLineArguments first asks the tax data model service for an autosaved
 * recovery; if there is one, it may prompt the user and then publishes progress and open-return
 * requests through the mediators. When no recovery is opened, it falls back to the first argument
 * that names an existing file. A stored preference flag is set to false before each recovery open,
 * and if it is still false at the next launch, that launch prompts. Execute runs all of this once,
 * then drops the arguments so that CanExecute turns false.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.Windows.Input;

using Intuit.Ctg.Map.Factory;

using Intuit.Ctg.Map;
using Intuit.Ctg.Wte.Service;
using Intuit.Ctg.Wte.Service.TaxDataModel;
using Intuit.Ctg.Map.Mediator;
using Intuit.Ctg.Wte.UseCase;
using Intuit.Ctg.Map.UI;

namespace TurboTax
{
    #region Class - CommandLineArguments
    internal class CommandLineArguments : ICommand
    {
        #region Constructors
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        public CommandLineArguments(string[] args)
        {
            // The log line is built only when info logging is on, and arguments are numbered from
            // 1, e.g. {"a","b"} logs "Arg1=a;Arg2=b;".
            if (Logger.Instance().IsInfoEnabled())
            {
                StringBuilder modifiedCommandLineArgs = new StringBuilder("Command Line Arguments: ");
                int i = 1;
                foreach (string arg in args)
                {
                    modifiedCommandLineArgs.AppendFormat("Arg{0}={1};", i++, arg);
                }

                Logger.Instance().Info(modifiedCommandLineArgs.ToString());
            }
            this.myArgs = args;
        }
        #endregion

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        public void ProcessCommandLineArguments()
        {
          // Recovery is checked before any argument, so an autosave takes priority over a file
          // passed at launch unless the user declines it.
          RecoveredTaxReturnProjectContext recovery = Ioc.TryResolve<ITaxDataModelService>().GetRecoveryTaxReturnProjectContext();

          foreach (string arg in this.myArgs)
          {
            Logger.Instance().Info("ProcessCommandLineArguments.CommandLineArgument: " + arg);
          }

          if (recovery.HasRecovery)
          {
            Logger.Instance().Info("FileIO.ProcessCommandLineArguments.RecoveryFileName: " + recovery.RecoveryFileName);
            Logger.Instance().Info("FileIO.ProcessCommandLineArguments.OriginalFileName: " + recovery.OriginalFileName);

            bool recoverTaxReturn = true;
            ProgressEventArgs openTaxReturnProgressEvent = new ProgressEventArgs("recovery", UserPrompts.RecoveryFile);
            Intuit.Ctg.Map.Base.Config.IBaseConfiguration wntaConfiguration = ConfigManager.GetConfiguration(Intuit.Ctg.Wte.Kernel.Config.ConfigConst.WntaPreferences);

            // Defaults to true when never stored, so a recovery with no file argument then opens
            // without asking.
            bool recoverFileSuccessful = wntaConfiguration.GetBoolean("TurboTax.App.RecoverFileSuccessful", true);

            // File may not be opened by the command line, but opened by Windows explorer
            string commandLineFile = this.GetCommandLineFileArgument();

            // The prompt is shown only if the last recovery open left the flag false or a file was
            // passed; otherwise recovery proceeds silently.
            if (recoverFileSuccessful == false || string.IsNullOrEmpty(commandLineFile) == false)
            {
              // show dialog
              string prompt = this.BuildTaxReturnRecoveryContent(recovery);
              // Adds a second paragraph naming the passed file without its extension.
              if (commandLineFile != "")
                prompt = prompt + Environment.NewLine + Environment.NewLine + string.Format(UserPrompts.RecoverFileCommandLinePrompt, System.IO.Path.GetFileNameWithoutExtension(commandLineFile));
              object dialogResult = this.ShowTaxReturnRecoveryDialog(prompt);

              // if user says no then
              //   prompt are you sure?
              if ((bool)dialogResult == false)
              {
                // Declining recovery counts only once this warning is answered Yes; No, or a null
                // alert result, still recovers.
                AlertEventArgs args = new AlertEventArgs(UserPrompts.RecoveryAreYouSurePrompt, MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2);
                args = UseCaseMeditor.CommandMediator.Publish("Intuit.Ctg.Wte.UseCase.Commands.AlertPrompt", this, args) as AlertEventArgs;

                if (args != null && args.Result == System.Windows.Forms.DialogResult.Yes)
                {
                  recoverTaxReturn = false;
                }
              }
            }

            if (recoverTaxReturn)
            {
              // The flag is stored as false before the open is published, so unless something sets
              // it back, the next launch takes the prompting branch above.
              wntaConfiguration.SetBoolean("TurboTax.App.RecoverFileSuccessful", false);
              ConfigManager.Instance.StoreConfiguration(Intuit.Ctg.Wte.Kernel.Config.ConfigConst.WntaPreferences, wntaConfiguration);

              this.SendMetricsForRecoveryFileIOOpen();

              UseCaseMeditor.EventMediator.Publish("Intuit.Ctg.Wte.UseCase.UseCaseEvents.Progress", this, openTaxReturnProgressEvent);
              OpenTaxReturnEventArgs openTaxReturnEventArgs = new OpenTaxReturnEventArgs(recovery);
              UseCaseMeditor.CommandMediator.Publish("Intuit.Ctg.Wte.UseCase.Commands.OpenTaxReturn", this, openTaxReturnEventArgs);

              // Returning here skips the command-line file, so only the recovered return is
              // opened.
              return;
            }
          }

          // Reached when there is no recovery or the user confirmed discarding it; opens the
          // passed file if there is one.
          this.InternalProcessComandLineArguments();
        }

        private void SendMetricsForRecoveryFileIOOpen()
        {
          // Failures while publishing metrics are logged and swallowed, so they never stop the
          // open that follows.
          try
          {
            // Metrics
            Dictionary<string, string> metricsData = new Dictionary<string, string>();
            string eventName = "FileIORecoveryOpen";
            //Log event for recovery file
            Logger.Instance().Info("FileIO.ProcessCommandLineArguments.RecoverTaxReturn");
            //End of Log event for recovery file
            UseCaseMeditor.EventMediator.Publish("Intuit.Ctg.Map.MetricsEvent", null, new Intuit.Ctg.Map.MetricsAggregatorEventArgs(eventName, metricsData));
          }
          catch (Exception ex)
          {
            Logger.Instance().Error(ex);
          }
        }

        private string BuildTaxReturnRecoveryContent(RecoveredTaxReturnProjectContext recovery)
        {
            string indent = "    ";

            string retContent = UserPrompts.RecoveryFilePrompt + Environment.NewLine + Environment.NewLine + indent;
            string modeDateOfRecoverFile = "";
            string lastWriteTimeOfRecoverFile = "";
            // If the write time can't be read, both strings stay empty: the default name loses its
            // stamp and the Autosaved line ends blank.
            try
            {
              DateTime dt = System.IO.File.GetLastWriteTime(recovery.RecoveryFileName);
              // Two-digit month, day and year, used only in the default name below.
              modeDateOfRecoverFile = string.Format("{0:MMddyy}", dt);
              lastWriteTimeOfRecoverFile = string.Format("{0:dddd MMMM dd, yyyy \"at\" hh:mm tt}", dt);
            }
            catch (Exception ex)
            {
              Logger.Instance().Warn(string.Format("Unable to get last write time for: {0}", recovery.RecoveryFileName), ex);
            }

            if (string.IsNullOrEmpty(recovery.OriginalFileName))
            {
                // An unsaved return gets a made-up name from the fixed prefix, the stamp and the
                // fixed extension.
                retContent = retContent + string.Format("{0}{1}.{2}", "NewTaxReturn", modeDateOfRecoverFile, "tax2023");
            }
            else
            {
                // Keeps the text after the last backslash; a name without one is used whole.
                string [] items = recovery.OriginalFileName.Split(new char[]{'\\'});
                retContent = retContent + items[items.Length-1];
            }

            retContent = retContent + Environment.NewLine + Environment.NewLine + indent + "Autosaved on: " + lastWriteTimeOfRecoverFile;

            return retContent;
        }

        private object ShowTaxReturnRecoveryDialog(string prompt)
        {
            Intuit.Ctg.Map.UI.Wpf.WpfDialogPromptProxy wpfDialogPromptProxy =
              new Intuit.Ctg.Map.UI.Wpf.WpfDialogPromptProxy(new Intuit.Ctg.Wte.Service.Reporter.TaxReturnRecoveryDialog(prompt));

            // Returns whatever the dialog command yields; the caller casts it to bool.
            return Intuit.Ctg.Wte.Kernel.ServiceMediator.CommandMediator.Publish("Intuit.Ctg.Wte.Kernel.ServiceCommands.DialogPrompt", wpfDialogPromptProxy, new EventArgs());
        }

        #region Public Methods
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        public string GetAutomationScript()
        {
            foreach (string arg in this.myArgs)
            {
                // The prefix match ignores case and the first match wins, e.g. "/AUTO:run.txt"
                // returns "run.txt"; the result is empty when none matches.
                if (arg.ToLower().StartsWith("/auto:"))
                {
                    return arg.Substring(6);
                }
            }

            return string.Empty;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        private string GetCommandLineFileArgument()
        {
          foreach (string arg in this.myArgs)
          {
            // The first argument naming an existing file is used, so switches such as /auto: are
            // passed over; the result is empty when none matches.
            if (System.IO.File.Exists(arg))
            {
              return arg;
            }
          }

          return string.Empty;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoOptimization)]
        private void InternalProcessComandLineArguments()
        {
            string commandLineFile = this.GetCommandLineFileArgument();

            if (!string.IsNullOrEmpty(commandLineFile))
            {
                // The progress event goes out before the open command, in the same order as the
                // recovery path.
                ProgressEventArgs openTaxReturnProgressEvent = new ProgressEventArgs("openreturn", UserPrompts.OpenFile, true);
                UseCaseMeditor.EventMediator.Publish("Intuit.Ctg.Wte.UseCase.UseCaseEvents.Progress", this, openTaxReturnProgressEvent);
                OpenTaxReturnEventArgs args = new OpenTaxReturnEventArgs(commandLineFile);
                UseCaseMeditor.CommandMediator.Publish("Intuit.Ctg.Wte.UseCase.Commands.OpenTaxReturn", this, args);
            }
        }
        #endregion

        #region ICommand Implementation

        #region Properties

        /// <summary>
        /// Starts with an empty handler so the raise in Execute never hits null.
        /// </summary>
        public event EventHandler CanExecuteChanged = (o, e) => { };
        #endregion

        #region Public Methods

        public bool CanExecute(object parameter)
        {
            // True until Execute has run once.
            return this.myArgs != null;
        }

        public void Execute(object parameter)
        {
            ProcessCommandLineArguments();
            // Clearing the arguments after processing makes CanExecute false, so startup
            // processing can't run twice, and the event tells binders to re-query.
            this.myArgs = null;
            CanExecuteChanged(this, new EventArgs());
        }
        #endregion

        #endregion

        #region Member Vars
        private string[] myArgs;
        #endregion
    }
    #endregion
}
