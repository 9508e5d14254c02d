namespace TurboTax {
  using IntuitTaxInterop;
  using Intuit.Ctg.Wte.Service.Reporter;
  using System;
  using System.Windows.Forms;
  using Intuit.Ctg.Map;
  using Intuit.Ctg.Map.Win32;
  using Intuit.Ctg.Map.UI;
  using Infragistics.Win.AppStyling;
  using System.Threading;
  using Intuit.Ctg.Map.Security;

  internal static class Program {
    private const string styleSheetPath = @"\TurboTax.isl";
    static Main mainWindow;

    /// <summary>
    /// Loads custom Chrome (based on infragistics Infragistics2.Win.AppStyling.ChromeStyle)
    /// </summary>
    static void LoadAppStyleSheet() {
      try {
        StyleManager.Load(Application.StartupPath + styleSheetPath); // Style sheet is in the application's startup folder
      }
      catch (System.Exception ex) {
        // don't halt the application
        Logger.Instance().Error("Failed Reading Application Style Sheet: " + Application.StartupPath + styleSheetPath);
        Logger.Instance().Error(ex);
      }
    }

    static void SetupLogger() {
      Intuit.Spc.Foundations.Primary.Logging.SpcfLogManager.PutContext("versionStamp", System.Reflection.Assembly.GetCallingAssembly().GetName().Version.ToString());
      // use PRD.INI to configure style based on SKU
      string val = new string(' ', 1024)
        , defaultVal = "0"
        , section = "Attributes"
        , key = "SmallBusiness"
        , fileName
        ;
      fileName = Application.StartupPath + @"\" + "PRD.INI";
      NativeMethods.GetPrivateProfileString(section, key, defaultVal, val, val.Length - 1, fileName);

      bool isSmallBusiness = val.Length > 0 && val[0] == '1';
      if (isSmallBusiness) {
        PathFinder.AddMacroDefinition("ProductFamily", "TTBiz");
      }
      else {
        PathFinder.AddMacroDefinition("ProductFamily", "TTWin");
      }
    }

    [STAThread]
    static void Main(string[] args) {
      // Initialize handlers now-so that we can catch any exceptions thrown in Main() during initialization and showing the UI
      try {
        SetupLogger();
        Logger.Instance().Trace("TurboTax Main: ");
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);

        SetupUnhandledExceptionHandlers();
      }
      catch (Exception ex) {
        Logger.Instance().Fatal("Exception Thrown in fundamental setup methods");
        Logger.Instance().Fatal(ex);
        Logger.Instance().Fatal("Lauching Problem Reporter");
        UniversalUnhandledExpectionHandler(Application.ProductName, ex);
        return;  // Since UniversalUnhandledExpectionHandler kills the process just return
      }

      // Main handling
      try {
        bool alreadyRunning = false;
        try {
          switch (SingleInstance.ActivateOriginalInstance()) {
          case SingleInstance.SingleInstanceStates.RunningAsSameUser:
            alreadyRunning = true;
            break;
          case SingleInstance.SingleInstanceStates.RunningAsDifferentUser:
            AlertEventArgs alertArgs = new AlertEventArgs(UserPrompts.AlreadyRunningDifferenceUser);
            alertArgs.Caption = UserPrompts.AlreadyRunningCaption;
            alertArgs.Icon = MessageBoxIcon.Asterisk;
            alertArgs.Buttons = MessageBoxButtons.OK;
            alertArgs.LegacyError = 70001;
            (new AlertDialog(alertArgs)).ShowDialog();
            alreadyRunning = true;
            break;
          }
        }
        catch (System.Exception ex) {
          Logger.Instance().Error("Failed to find second instance, assuming there is not one and proceeding to create this instance");
          Logger.Instance().Error(ex);
        }

        if (alreadyRunning) {
          return;
        }


        FileSignatureHandler sigVerify = new FileSignatureHandler();
        sigVerify.VerifySignature(AppDomain.CurrentDomain.SetupInformation.ConfigurationFile);

        LoadAppStyleSheet();

        mainWindow = new Main(args);
        Application.Run(mainWindow);
        Logger.Instance().Trace("TurboTax Main: Exited Application.Run()");
      }
      catch (ApplicationException e) {
        if (e.Message.Contains("DeliveryNeedsRestart")) {
          Logger.Instance().Info("eDelivery wants us to restart");
          Logger.Instance().Info(e);
          return;
        }
        else if (e.Message.Contains("UserRejectsLicense")) {
          Logger.Instance().Info("User Rejected License Aggrement");
          Logger.Instance().Info(e);
          return;
        }
        else if (e.Message.Contains("BuildCacheException")) {
          Logger.Instance().Error("Form File Scan Failed");
          Logger.Instance().Error(e);
          return;
        }
        else if (e.Message.Contains("TTax.dll: ManagedStartupException")) {
          Logger.Instance().Error("TTax.dll Failed to Startup");
          Logger.Instance().Error(e);
          return;
        }
        throw;
      }
      catch (InvalidSignatureException isig) {
        AlertEventArgs alertArgs = new AlertEventArgs(isig.Message);
        alertArgs.Caption = "Error";
        alertArgs.Icon = MessageBoxIcon.Error;
        alertArgs.Buttons = MessageBoxButtons.OK;
        AlertDialog ad = new AlertDialog(alertArgs);
        ad.ShowDialog();
        return;
      }
    }

    static void SetupUnhandledExceptionHandlers() {
      try {
        ProblemReporterService.Instance.Initalize(new ThreadExceptionEventHandler(Application_ThreadException), new UnhandledExceptionEventHandler(CurrentDomain_UnhandledException));
      }
      catch (System.Exception ex) {
        Logger.Instance().Error("Unable to installed unhandled Exception Handlers");
        Logger.Instance().Error(ex);
      }
    }

    static void Application_ThreadException(object sender, System.Threading.ThreadExceptionEventArgs e) {
      Logger.Instance().Trace("Application_ThreadException");
      Logger.Instance().Error(e.Exception);
      if (mainWindow != null) {
        mainWindow.Visible = false;   // helps to prevent asynchronous calls into IntuitTaxInterop whose return value we will ignore, but could cause a hang or provide another exception to us            
      }
      UniversalUnhandledExpectionHandler(sender, e.Exception);  // this should never return!
      throw new System.InvalidProgramException("Should never return from call to UniversalUnhandledExpectionHandler");
    }

    static void CurrentDomain_UnhandledException(object sender, System.UnhandledExceptionEventArgs e) {
      Logger.Instance().Trace("CurrentDomain_UnhandledException: IsTerminating=" + e.IsTerminating);

      System.Exception thrownException;
      thrownException = e.ExceptionObject as System.Exception;
      if (thrownException == null) {
        thrownException = new ApplicationException("Unhandled Thread Exception (not System.Exception based); " + e.ExceptionObject.ToString());
      }
      Logger.Instance().Error(thrownException);

      UniversalUnhandledExpectionHandler(sender, thrownException);  // this should never return!
      throw new System.InvalidProgramException("Should never return from call to UniversalUnhandledExpectionHandler");
    }

    /// <summary>
    /// Used for handling both Application.ThreadException and CurrentDomain.UnhandledException
    /// Responsiblity is to log the error (in this and Reporter lib), shutdowns the application closing IntuitTaxInterop 
    /// and launches Reporter to collect more information about the error
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="exception"></param>
    static void UniversalUnhandledExpectionHandler(object sender, System.Exception exception) {
      if (mainWindow != null && mainWindow.InvokeRequired) {
        Logger.Instance().Info("UniversalUnhandledExpectionHandler Marshalling to foreground thread");
        mainWindow.Invoke(new Main.UniversalUnhandledExpectionHandler(mainWindow.Main_UniversalUnhandledExpectionHandler), sender, exception);
      }
      else { // If we are already on Foreground thread go ahead and call the handler
        UniversalUnhandledExpectionHandlerImpl(sender, exception);  // this should never return!
      }
    }

    internal static void UniversalUnhandledExpectionHandlerImpl(object sender, System.Exception exception) {
      try {
        if (mainWindow != null && mainWindow.Visible) {
          mainWindow.Visible = false;   // helps to prevent asynchronous calls into IntuitTaxInterop whose return value we will ignore, but could cause hang or provide another exception to us, and give better glimpse of state of app to user
        }

        Logger.Instance().Trace("UniversalUnhandledExpectionHandlerImpl");
        try {
          AppManager.Instance().Dispose();
        }
        catch (System.Exception ex) {
          // Don't let this exception supersede the originalException; just log and move on  
          Logger.Instance().Error("Caught Exception Thrown by IntuitTaxInterop.AppManager.Instance().Dispose() in UniversalUnhandledExpectionHandlerImpl");
          Logger.Instance().Error(ex);
        }

        ProblemReporterService.Instance.ReportException(sender, exception);
      }
      catch (System.Exception e2) {
        // Reporter handles any ApplicationException Errors thrown which are equivalent to "normal exiting" so this is an unhandled-further exception
        Logger.Instance().Error("UniversalUnhandledExpectionHandler threw exception");
        Logger.Instance().Error(e2);
      }
      finally {
        // Make sure Application terminates   
        Logger.Instance().Info("Calling System.Diagnostics.Process.GetCurrentProcess().Kill() from UniversalUnhandledExpectionHandlerImpl");
        System.Diagnostics.Process.GetCurrentProcess().Kill();  // lets us bypass/skip over "catch/cleanup" code in our Main() since we can't be sure we can continue running 100% properly
        System.Diagnostics.Process.GetCurrentProcess().WaitForExit(5000);
      }
    }



  }
}
