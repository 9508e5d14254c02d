using System;
using Intuit.Ctg.Map;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using System.Diagnostics;
using System.Configuration;
using System.Reflection;
using System.Text;
using Intuit.Ctg.Map.UI;
using Intuit.Ctg.Map.UI.WinForm;
using Intuit.Ctg.Map.Mediator;
using Intuit.Ctg.Wte.Kernel;
using Intuit.Ctg.Wte.UseCase;
using Intuit.Ctg.Wte.UseCase.TaxReturn;
using Intuit.Ctg.Wte.UseCase.HomeBase;
using Intuit.Ctg.Wte.UseCase.Help;
using System.Drawing;
using Intuit.Ctg.Wte.UseCase.Interview;
using Intuit.Ctg.Wte.UseCase.Startup;
using Intuit.Ctg.Wte.UseCase.LiveCommunity;
using Infragistics.Win.UltraWinEditors;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Intuit.Ctg.Wte.Service.Interview;
using Intuit.Ctg.Wte.UseCase.Forms;
using Intuit.Ctg.Wte.Kernel.Config;
using Intuit.Spc.Foundations.Primary.Config;
using Intuit.Ctg.Wte.Service.Entitlement;
using Intuit.Ctg.Wte.Service.TaxDataModel;

namespace TurboTax 
{
  public partial class Main : Form 
  {

    #region Constructor

    public Main(string[] args) {
      commandLineArgs = args;
      ISpcfConfiguration config = ConfigManager.GetConfiguration(ConfigConst.WntaPreferences);
      RuntimeInformation.ForceWpfSupportOff = !config.GetBoolean("TurboTax.App.SupportWpfControls", false);

      ServiceMediator.CommandMediator.Subscribe("Intuit.Ctg.Wte.Kernel.ServiceCommands.AlertPrompt", this.AlertPromptHandler);
      UseCaseMeditor.CommandMediator.Subscribe("Intuit.Ctg.Wte.UseCase.Commands.AlertPrompt", this.AlertPromptHandler);
      ServiceMediator.CommandMediator.Subscribe("Intuit.Ctg.Wte.Kernel.ServiceCommands.DialogPrompt", this.DialogPromptHandler);
      UseCaseMeditor.CommandMediator.Subscribe("Intuit.Ctg.Wte.UseCase.Commands.DialogPrompt", this.DialogPromptHandler);
      ServiceMediator.EventMediator.Subscribe("Intuit.Ctg.Wte.Kernel.ServiceEvents.Progress", new EventHandler(this.ProgressIndicatorHandler));
      UseCaseMeditor.EventMediator.Subscribe("Intuit.Ctg.Wte.UseCase.UseCaseEvents.Progress", new EventHandler(this.ProgressIndicatorHandler));

      // Update Product Variant if user upgrades current product
      ServiceMediator.CommandMediator.Subscribe("Intuit.Ctg.Wte.Service.Entitlement.IEntitlementServiceUpgradeNotification", UpdateProductReferences);

      // Message to switch Interview and TRM mode
      UseCaseMeditor.CommandMediator.Subscribe("Intuit.Ctg.Wte.UseCase.Commands.SwitchActiveMode", this.SwitchModeHandler);
      UseCaseMeditor.CommandMediator.Subscribe("Intuit.Ctg.Wte.UseCase.Commands.CalculatorPaste", this.CalculatorPaste);

      // Listen for commands to use from other use cases.
      UseCaseMeditor.CommandMediator.Subscribe("Intuit.Ctg.Wte.UseCase.Commands.ExitApplication", this.CloseApplicationHandler);
      UseCaseMeditor.EventMediator.Subscribe("Intuit.Ctg.Wte.UseCase.UseCaseEvents.InvokeFederalTaxSummary", new EventHandler(this.taxSummaryToolStripMenuItem_Click));
      UseCaseMeditor.EventMediator.Subscribe("Intuit.Ctg.Wte.UseCase.UseCaseEvents.LiveCommunityStatus", new EventHandler(this.CrashApplication));

      myApplicationStartupController = new StartupUseCaseController();
      myApplicationStartupController.Run(startup_InitializeMain);
    }

    #endregion

    #region Handlers

    private void Main_Shown(object sender, EventArgs e) {
        this.trmViewPanelHolder.Visible = false;

        // Update immediately
        this.Refresh();

  
        myApplicationStartupController.Stop();
        RecoveredTaxReturnProjectContext context = TaxDataModelService.Instance.GetRecoveryTaxReturnProjectContext();
       
        if (Logger.Instance().IsDebugEnabled()) {
            Logger.Instance().Debug("Main_Show: Processing Command Line Arguments");
            if (context.HasRecovery) {
                Logger.Instance().Debug("Recovery File: " + context.RecoveryFileName);
                Logger.Instance().Debug("Orignial File: " + context.OriginalFileName);
            }
            foreach (string arg in this.commandLineArgs) {
                Logger.Instance().Debug("Command Line Argument: " + arg);
            }
        }

        if (context.HasRecovery) {
            bool recover = true;

            ProgressEventArgs se = new ProgressEventArgs("recovery", UserPrompts.RecoveryFile);

            // Prompt user before recovery if the last round was not successful - with a additional warning if recovery
            // was invoked via the command line.  Assume that a successful self-recovery means that the file is bad.
            ISpcfConfiguration prefConfig = ConfigManager.GetConfiguration(ConfigConst.WntaPreferences);
            bool lastRecover = prefConfig.GetBoolean("TurboTax.App.RecoverFileSuccessful", true);
            string commandLineFileName = this.GetCommandLineFileArgument();
            if (!lastRecover || !String.IsNullOrEmpty(commandLineFileName)) {
                AlertEventArgs ar = new AlertEventArgs(UserPrompts.RecoveryFilePrompt, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (!String.IsNullOrEmpty(commandLineFileName)) {
                    ar.Prompt = ar.Prompt + Environment.NewLine + Environment.NewLine + String.Format(UserPrompts.RecoverFileCommandLinePrompt, Path.GetFileNameWithoutExtension(commandLineFileName));
                }
                ar = UseCaseMeditor.CommandMediator.Publish("Intuit.Ctg.Wte.UseCase.Commands.AlertPrompt", this, ar) as AlertEventArgs;
                if (ar != null && ar.Result == DialogResult.No) {
                    ar = new AlertEventArgs(UserPrompts.RecoveryAreYouSurePrompt, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);

                    ar = UseCaseMeditor.CommandMediator.Publish("Intuit.Ctg.Wte.UseCase.Commands.AlertPrompt", this, ar) as AlertEventArgs;
                    if (ar != null && ar.Result == DialogResult.Yes) {
                        recover = false;
                    }
                }
            }

            if (recover) {
                prefConfig.SetBoolean("TurboTax.App.RecoverFileSuccessful", false);
                ConfigManager.Instance.StoreConfiguration(ConfigConst.WntaPreferences, prefConfig);

                // Recover.
                UseCaseMeditor.EventMediator.Publish("Intuit.Ctg.Wte.UseCase.UseCaseEvents.Progress", this, se);
                OpenTaxReturnEventArgs o = new OpenTaxReturnEventArgs(context);
                UseCaseMeditor.CommandMediator.Publish("Intuit.Ctg.Wte.UseCase.Commands.OpenTaxReturn", this, o);
                se.Complete = true;
                UseCaseMeditor.EventMediator.Publish("Intuit.Ctg.Wte.UseCase.UseCaseEvents.Progress", this, se);
            } else {
                // Do regular command line processing.
                this.ProcessComandLineArguments();
            }
        } else {
            ProcessComandLineArguments();
        }
        this.trmViewPanelHolder.Visible = true;
    }

    private string GetCommandLineFileArgument() {
      // Check if there's a command line arguement 
      if (this.commandLineArgs.GetLength(0) > 0) {

        // Retrieve argument
        string inputfile = this.commandLineArgs[0];

        if (File.Exists(inputfile)) {
          return inputfile;
        }
      }
      return String.Empty;
    }

    private void ProcessComandLineArguments() {
      // Check if there's a command line arguement 
      string inputfile = GetCommandLineFileArgument();
      if (!String.IsNullOrEmpty(inputfile)) {
        ProgressEventArgs se = new ProgressEventArgs("autorecovery", "Opening Tax Return...");
        UseCaseMeditor.EventMediator.Publish("Intuit.Ctg.Wte.UseCase.UseCaseEvents.Progress", this, se);

        // Set the tax return project file to open up.
        OpenTaxReturnEventArgs o = new OpenTaxReturnEventArgs(inputfile);
        UseCaseMeditor.CommandMediator.Publish("Intuit.Ctg.Wte.UseCase.Commands.OpenTaxReturn", this, o);

        se.Complete = true;
        UseCaseMeditor.EventMediator.Publish("Intuit.Ctg.Wte.UseCase.UseCaseEvents.Progress", this, se);
      }
    }

    private void startup_InitializeMain(StartupUseCaseController sender, StartupEventArgs args)
    {
      InitializeComponent();

      this.ChangeHeadingPanelForProduct();

      // Adjust controls for higher DPI
      AdjustDisplayForHigherDpi();

      ISpcfConfiguration config = ConfigManager.GetConfiguration(ConfigConst.WntaPreferences);
      Object[] attributes = typeof(Main).Assembly.GetCustomAttributes(typeof(AssemblyConfigurationAttribute), false);
       bool bDebug = attributes.Length == 1 ? (attributes[0] as AssemblyConfigurationAttribute).Configuration.Contains("ebug") : false;
      debugToolStripMenuItem.Visible = config.GetBoolean("TurboTax.App.TaxDebugging", false) ? true : bDebug;

      string useInternalFileDialog = ConfigManager.GetString(ConfigConst.WntaPreferences, "TurboTax.App.UseInternalFileDialog", "");
      bool internalDialogOn = false;
      if (bool.TryParse(useInternalFileDialog, out internalDialogOn)) {
          CommonDialogPromptProxy.UseInternalDialog = internalDialogOn;
      }

      StartPosition = FormStartPosition.Manual; 
      RestorePosition(); // Force the main window size and screen position

        myHelpWorkspace = new PanelWorkspaceProxy(this.myRefundMonitorPanel);
        myDialogWorkspace = new PanelWorkspaceProxy(this.dialogPanel);
        myTaxReturnManagerWorkspace = new PanelWorkspaceProxy(this.trmPanel);
        myHeadingWorkspace = new PanelWorkspaceProxy(this.headingPanel);
        myCommunityWorkspace = new PanelWorkspaceProxy(this.liveCommunityPanel);

        this.myHomeBaseController = new HomeBaseUseCaseController();
        this.myTaxReturnController = new TaxReturnUseCaseController();
        this.myHelpController = new HelpUseCaseController();
        this.myFeedbackController = new FeedbackUseCaseController();
        this.myInterviewController = new InterviewUseCaseController();
        this.myFormsController = new FormsUseCaseController(); // Initialized forms assets
        this.myCommunityController = new CommunityController();
        new MetricsAggregator(this.myTaxReturnController).SubscribeEventMediator();
        new MetricsAggregator(this.myInterviewController);
        new FormsetInfoAggregator(this.myTaxReturnController);
        new UrlAccessInfoAggregator();
        ServerCertificateValidator.Register();

        UpdateProductReferences(this, null);

        this.myInterviewController.CreatedView += myInterviewController_CreatedView;
        this.myInterviewController.SwitchToInterview += myInterviewController_SwitchToInterview;
        this.myInterviewController.EndSplitMode += myInterviewController_EndSplitMode;
        this.myInterviewController.SwitchToSplitMode += myInterviewController_SwitchToSplitMode;
        this.myInterviewController.ShowMoreInfoHelp += myInterviewController_ShowMoreInfoHelp;
        this.myInterviewController.OpenLiveCommunityWindow += myInterviewController_OpenLiveCommunityWindow;
        this.myTaxReturnController.TaxReturnCreated += TaxReturnCreatedHandler;
        this.myTaxReturnController.TaxReturnTransferred += TaxReturnTransferredHandler;
        this.myTaxReturnController.TaxReturnSaved += this.UpdateApplicationTitle;
        this.myTaxReturnController.TaxReturnClosed += TaxReturnClosedHandler;
        this.EnableConditionalExplorerGroups();
        this.ShowConditionalMenuGroups(false);
        this.allowTaxDebugWindowToolStripMenuItem.Checked = true;

        Application.Idle += new EventHandler(Application_Idle);
        IntuitTaxInterop.AppManager.Instance().SetMainWindow(this);
        IntuitTaxInterop.AppManager.Instance().OnCmdMsg += new IntuitTaxInterop.CmdMsgHandler(Main_OnCmdMsg);
        IntuitTaxInterop.AppManager.Instance().OnProgress += new IntuitTaxInterop.ProgressHandler(this.LegacyProgressIndicatorHandler);
        IntuitTaxInterop.AppManager.Instance().OnAppClosing += new IntuitTaxInterop.AppClosingHandler(Main_OnAppClosing);
        IntuitTaxInterop.AppManager.Instance().OnAppClosed += new IntuitTaxInterop.AppClosedHandler(Main_OnAppClosed);
        IntuitTaxInterop.AppManager.Instance().OnSaveTaxReturnHandler += new IntuitTaxInterop.SaveTaxReturnHandler(Main_OnSaveTaxReturnHandler);
        IntuitTaxInterop.AppManager.Instance().OnNewTaxReturnHandler += new IntuitTaxInterop.NewTaxReturnHandler(Main_OnNewTaxReturnHandler);
        IntuitTaxInterop.AppManager.Instance().OnOpenTaxReturnHandler += new IntuitTaxInterop.OpenTaxReturnHandler(Main_OnOpenTaxReturnHandler);
        IntuitTaxInterop.AppManager.Instance().OnCloseTaxReturnHandler += new IntuitTaxInterop.CloseTaxReturnHandler(Main_OnCloseTaxReturnHandler);

        this.SetUpTrmDisplayMode();            
        
        // Its already shown, we do this to establish the context for using referredpanel.
        myHelpController.Start(myHelpWorkspace);

        myActiveCommandController.CurrentController = myHomeBaseController;

        RestoreViewSettings();
      }

      private void ChangeHeadingPanelForProduct()
      {
      }

    private object UpdateProductReferences(object sender, EventArgs e)
    {
      IntuitTaxInterop.AppManager.Instance().UpdateCurrentProductVariant();
      UpdateApplicationTitle(this, null);

      // Update Product Logo
      string logoTag = ConfigManager.GetStringUsingXPath(ConfigConst.WntaConfiguration, "Intuit.Ctg.Wte.UseCase.Startup.ProductResources", "//@logo", "ttax_logo");
      productBanner.Logo = Properties.Resources.ResourceManager.GetObject(logoTag) as Image;

      //Update Interview Assets 
      InterviewAssets interviewAssets = new InterviewAssets();

      //  Main side-bar buttons
      string mainBackground = ConfigManager.GetStringUsingXPath(ConfigConst.WntaConfiguration, "Intuit.Ctg.Wte.UseCase.Startup.ProductResources", "//@mainBackground", "navbar_tile_background");
      interviewAssets.MainBackground = Properties.Resources.ResourceManager.GetObject(mainBackground) as Image;

      string mainOff = ConfigManager.GetStringUsingXPath(ConfigConst.WntaConfiguration, "Intuit.Ctg.Wte.UseCase.Startup.ProductResources", "//@mainOff", "navbar_offfocus_off");
      interviewAssets.MainOff = Properties.Resources.ResourceManager.GetObject(mainOff) as Image;

      string mainOffClicked = ConfigManager.GetStringUsingXPath(ConfigConst.WntaConfiguration, "Intuit.Ctg.Wte.UseCase.Startup.ProductResources", "//@mainOffClick", "navbar_offfocus_click");
      interviewAssets.MainOffClicked = Properties.Resources.ResourceManager.GetObject(mainOffClicked) as Image;

      string mainOffHover = ConfigManager.GetStringUsingXPath(ConfigConst.WntaConfiguration, "Intuit.Ctg.Wte.UseCase.Startup.ProductResources", "//@mainOffOver", "navbar_offfocus_over");
      interviewAssets.MainOffHover = Properties.Resources.ResourceManager.GetObject(mainOffHover) as Image;

      string mainOn = ConfigManager.GetStringUsingXPath(ConfigConst.WntaConfiguration, "Intuit.Ctg.Wte.UseCase.Startup.ProductResources", "//@mainOn", "navbar_onfocus_off");
      interviewAssets.MainOn = Properties.Resources.ResourceManager.GetObject(mainOn) as Image;

      string mainOnClicked = ConfigManager.GetStringUsingXPath(ConfigConst.WntaConfiguration, "Intuit.Ctg.Wte.UseCase.Startup.ProductResources", "//@mainOnClick", "navbar_onfocus_click");
      interviewAssets.MainOnClicked = Properties.Resources.ResourceManager.GetObject(mainOnClicked) as Image;

      string mainOnHover = ConfigManager.GetStringUsingXPath(ConfigConst.WntaConfiguration, "Intuit.Ctg.Wte.UseCase.Startup.ProductResources", "//@mainOnOver", "navbar_onfocus_over");
      interviewAssets.MainOnHover = Properties.Resources.ResourceManager.GetObject(mainOnHover) as Image;

      //   Child side-bar buttons
      string subBackground = ConfigManager.GetStringUsingXPath(ConfigConst.WntaConfiguration, "Intuit.Ctg.Wte.UseCase.Startup.ProductResources", "//@subBackground", "img_tile_2ndlevel_basic");
      interviewAssets.SubBackground = Properties.Resources.ResourceManager.GetObject(subBackground) as Image;

      string subOff = ConfigManager.GetStringUsingXPath(ConfigConst.WntaConfiguration, "Intuit.Ctg.Wte.UseCase.Startup.ProductResources", "//@subOff", "btn_offfocus_all_off");
      interviewAssets.SubOff = Properties.Resources.ResourceManager.GetObject(subOff) as Image;

      string subOffClicked = ConfigManager.GetStringUsingXPath(ConfigConst.WntaConfiguration, "Intuit.Ctg.Wte.UseCase.Startup.ProductResources", "//@subOffClick", "btn_offfocus_all_click");
      interviewAssets.SubOffClicked = Properties.Resources.ResourceManager.GetObject(subOffClicked) as Image;

      string subOffHover = ConfigManager.GetStringUsingXPath(ConfigConst.WntaConfiguration, "Intuit.Ctg.Wte.UseCase.Startup.ProductResources", "//@subOffOver", "btn_offfocus_all_over");
      interviewAssets.SubOffHover = Properties.Resources.ResourceManager.GetObject(subOffHover) as Image;

      string subOn = ConfigManager.GetStringUsingXPath(ConfigConst.WntaConfiguration, "Intuit.Ctg.Wte.UseCase.Startup.ProductResources", "//@subOn", "btn_onfocus_basic_off");
      interviewAssets.SubOn = Properties.Resources.ResourceManager.GetObject(subOn) as Image;

      string subOnClicked = ConfigManager.GetStringUsingXPath(ConfigConst.WntaConfiguration, "Intuit.Ctg.Wte.UseCase.Startup.ProductResources", "//@subOnClick", "btn_onfocus_basic_click");
      interviewAssets.SubOnClicked = Properties.Resources.ResourceManager.GetObject(subOnClicked) as Image;

      string subOnHover = ConfigManager.GetStringUsingXPath(ConfigConst.WntaConfiguration, "Intuit.Ctg.Wte.UseCase.Startup.ProductResources", "//@subOnOver", "btn_onfocus_basic_over");
      interviewAssets.SubOnHover = Properties.Resources.ResourceManager.GetObject(subOnHover) as Image;

      // Bottom Panel
      string bottomPanelBackground = ConfigManager.GetStringUsingXPath(ConfigConst.WntaConfiguration, "Intuit.Ctg.Wte.UseCase.Startup.ProductResources", "//@bottomBackground", "img_tile_bttmbar_basic");
      interviewAssets.BottomPanelBackground = Properties.Resources.ResourceManager.GetObject(bottomPanelBackground) as Image;

      if (myInterviewController != null) {
        myInterviewController.SetInterviewAssets(interviewAssets);
      }

      return true;
    }

    private void ViewCheckState() {
      interviewModeCheck.Checked = myTaxReturnDisplayMode == DisplayTaxReturnMode.InterviewMode;
      formsModeCheck.Checked = myTaxReturnDisplayMode == DisplayTaxReturnMode.FormsMode;
      interviewFormsModeCheck.Checked = myTaxReturnDisplayMode == DisplayTaxReturnMode.InterviewFormsMode;
    }  

    private void StopTaxReturnDisplayUseCase() {
      switch (myTaxReturnDisplayMode) {
        case DisplayTaxReturnMode.InterviewMode: {
            myHeadingWorkspace.ShowWorkspaceControl(null);
            ComponentResourceManager resources = new ComponentResourceManager(typeof(Main));
            myHelpController.ShowRefundMonitor(false);
            break;
          }
        default: {
            myHomeBaseController.Stop();
            myCommunityController.Stop();
            break;
          }
      }     
    }

    private void TaxReturnCreatedHandler(object sender, TaxReturnCreatedEventArgs args) {

      // Clean up of current view mode
      StopTaxReturnDisplayUseCase();

      switch (args.DisplayMode) {
        case DisplayTaxReturnMode.InterviewMode: {
            SetUpInterviewMode();
            this.myInterviewController.Start(this.myDialogWorkspace, args.Mode);
            myActiveCommandController.CurrentController = this.myInterviewController; 

            UpdateApplicationTitle(this, new TaxReturnSavedEventArgs(this.myTaxReturnController.ActiveTaxReturn));

            myInterviewController.EnableSearch = myFormsController.SupportsSearch;
            myHelpController.ShowRefundMonitor(true);
            break;
          }
        default: {
            SetUpTrmDisplayMode();
            break;
          }
      }

      this.EnableConditionalExplorerGroups();
      this.ShowConditionalMenuGroups(true);
    }

    private void TaxReturnTransferredHandler(object sender, TaxReturnTransferEventArgs args) {
      switch (args.DisplayMode) {
        case DisplayTaxReturnMode.FormsMode: {
            this.myTaxReturnDisplayMode = DisplayTaxReturnMode.FormsMode;
            break;
          }
      }
    }

    private void TaxReturnClosedHandler(object sender, TaxReturnClosedEventArgs args) {

      ISpcfConfiguration prefConfig = ConfigManager.GetConfiguration(ConfigConst.WntaPreferences);
      prefConfig.SetBoolean("TurboTax.App.RecoverFileSuccessful", true);
      ConfigManager.Instance.StoreConfiguration(ConfigConst.WntaPreferences, prefConfig);

      // Clean up of current view mode
      StopTaxReturnDisplayUseCase();      

      if (!args.IsExitingApplication) { // none of this is needed if the app is exiting
        
        // Switch back to TRM
        SetUpTrmDisplayMode();

        // Update title after refreshing trm
        myActiveCommandController.CurrentController = this.myHomeBaseController; 

        UpdateApplicationTitle(this, null);
        myHelpController.ShowRefundMonitor(false);
        this.EnableConditionalExplorerGroups();
        this.ShowConditionalMenuGroups(false);
      }
    }

    private void UpdateApplicationTitle(object sender, TaxReturnSavedEventArgs e) {
      string strTitle = ConfigManager.GetStringUsingXPath(ConfigConst.WntaConfiguration, "Intuit.Ctg.Wte.UseCase.Startup.ProductResources", "//@title", string.Empty);
      TaxReturnProject taxReturn = (e != null) ? e.TaxReturn : null;
      if ((taxReturn != null) && (!string.IsNullOrEmpty(taxReturn.Name))) {
        this.Text = strTitle + " - " + taxReturn.Name;
      }
      else {
        this.Text = strTitle;
      }
      EntitlementPresenter.EditionTitle = strTitle; // Share the title with the entitlement service for windows to use
    }
    #endregion 

    #region IntuitTax Interface Handlers
    private bool Main_OnCloseTaxReturnHandler() {
      if (this.myTaxReturnController.ActiveTaxReturn != null) {
        this.newTaxReturnToolStripMenuItem_Click(this, new EventArgs());
      }
      if (this.myTaxReturnController.ActiveTaxReturn != null) {
        return false;
      }
      return true;
    }

    private bool Main_OnNewTaxReturnHandler(string formSetTemplate) {
      if (!this.Main_OnCloseTaxReturnHandler()) {
        return false;
      }
      UseCaseMeditor.CommandMediator.Publish("Intuit.Ctg.Wte.UseCase.Commands.NewTaxReturn", this, new NewTaxReturnEventArgs(formSetTemplate));
      if (myTaxReturnController.ActiveTaxReturn == null) {
        return false;
      }
      return true;
    }

    private bool Main_OnOpenTaxReturnHandler(string fileName) {
      if (!this.Main_OnCloseTaxReturnHandler()) {
        return false;
      }
      UseCaseMeditor.CommandMediator.Publish("Intuit.Ctg.Wte.UseCase.Commands.OpenTaxReturn", this, new OpenTaxReturnEventArgs(fileName));
      if (myTaxReturnController.ActiveTaxReturn == null) {
        return false;
      }
      return true;
    }

    #endregion

    #region Events, idle time processing, and workspaces 

    private void Application_Idle(object sender, EventArgs e) {
      IntuitTaxInterop.AppManager.Instance().DoIdle();
    }
    #endregion

  }
}
