using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net.NetworkInformation;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Intuit.Ctg.Wte.UseCase;
using Intuit.Ctg.Wte.Service;
using Intuit.Ctg.Wte.Service.GlanceScreenShare;
using Intuit.Ctg.Wte.Service.Interview;
using Intuit.Ctg.Wte.Service.Reporter;
using Intuit.Ctg.Wte.Kernel.Config;
using Intuit.Ctg.Map.Base.Config;
using Intuit.Ctg.Map;
using Intuit.Ctg.Map.UI;
using Intuit.Ctg.LoggerWindows;
using Intuit.Ctg.Wte.Service.Entitlement;
using Intuit.Ctg.Map.Factory;
using Intuit.Ctg.Wte.Service.TaxDataModel;

namespace TurboTax
{
    /// <summary>
    /// Interaction logic for MainWin.xaml
    /// </summary>
    public partial class MainWin : Window, IMainView
    {
        TurboTax.ViewModel.MainViewModel myMainViewModel;
        MainTabBar myTabNavBar;
        Action<string> myUpdateSplashStatus;
        Action myCloseSplash;

        /// <summary>
        /// For detecting when the window receives a Windows
        /// shutdown event (logoff etc.).
        /// </summary>
        private const int WM_QUERYENDSESSION = 0x0011;
        private const int ENDSESSION_CLOSEAPP = 0x0001;
        private const int WM_ENDSESSION = 0x0016;

        CommandLineArguments myArgs;

        /// <summary>
        /// Initialization of the main window
        /// </summary>
        /// <param name="cmdLineArgs">Command line arguments passed to the application</param>
        [MethodImpl(MethodImplOptions.NoOptimization)]
        public MainWin(string[] cmdLineArgs, System.Windows.Window splashWindow, Action<string> updateSplashStatus, Action closeSplash)
        {
            myUpdateSplashStatus = updateSplashStatus;
            myCloseSplash = closeSplash;
            myArgs = new CommandLineArguments(cmdLineArgs);
            InitializeComponent();
            myMainViewModel = new TurboTax.ViewModel.MainViewModel(this);
            this.DataContext = myMainViewModel;
            myMainViewModel.Initialize(splashWindow, myUpdateSplashStatus);
            debugMenuItem.SubmenuOpened += myMainViewModel.DebugVM.SubMenuOpened;
            myTabNavBar = new MainTabBar();
            myTabNavBar.Initialize(myMainViewModel);
            MainWindowPosition.RestorePosition(this);
            this.PreviewKeyDown += MainWin_PreviewKeyDown;
            this.Loaded += MainWin_Loaded;
            UseCaseMeditor.CommandMediator.Subscribe("Intuit.Ctg.Wte.UseCase.Commands.ShutdownApplication", delegate { ShutdownAppGracefully(); return null; });
        }

        /// <summary>
        /// Access to the main viewmodel for supporting code request a refresh
        /// </summary>
        public TurboTax.ViewModel.MainViewModel mainViewModel
        {
            get { return myMainViewModel; }
        }


        private void MainWin_Loaded(object sender, EventArgs e)
        {
            var appSessionAttrib = Ioc.TryResolve<IApplicationSessionAttribute>();
            if ((appSessionAttrib != null) && appSessionAttrib.IsFirstLaunchAfterInstallation && OSInfo.IsVista)
            {
                UnsupportedOSAlert unsupportedOSAlert = new UnsupportedOSAlert();
                unsupportedOSAlert.Owner = this;
                unsupportedOSAlert.ShowDialog();
            }
            if ((appSessionAttrib != null) && appSessionAttrib.IsFirstLaunchAfterInstallation)
            {
                try
                {
                    IBaseConfiguration config = ConfigManager.GetConfiguration(ConfigConst.WntaPreferences);
                    config.SetBoolean("Intuit.Ctg.Wte.Service.Reporter.SendMetricsInfo", ReadAutoSendCrahReportValueFromRegistry());
                    ConfigManager.Instance.StoreConfiguration(ConfigConst.WntaPreferences, config);
                }
                catch (Exception)
                {
                    WindowsLogger.WindowsLoggerInstance.Error("Exception occured while updating the config file for key Service.Reporter.SendMetricsInfo");
                }
            }
        }
        private bool ReadAutoSendCrahReportValueFromRegistry()
        {
            try
            {   
                return ProblemReporterService.Instance.AutoSendProblemReport;
            }
            catch (Exception)
            {
                WindowsLogger.WindowsLoggerInstance.Error("Exception occured while reading registry value for AutoSendCrashReport");
                return false;
            }

        }

        private void MainWin_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e != null)
            {
                if (((Keyboard.Modifiers & ModifierKeys.Shift) == ModifierKeys.Shift)
                    && (e.Key == Key.Return))
                {
                    myMainViewModel.OnlineVM.ExecuteScreenShare(false);
                    e.Handled = true;
                }
            }
        }


        [MethodImpl(MethodImplOptions.NoOptimization)]
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            myMainViewModel.Loaded();

            // Rescale the graphics -- fix for large DPI settings not effecting some graphics
            Intuit.Ctg.Wte.Service.Interview.Interview.XamlPainter.PainterUtil.CheckIfScaled(this);

            if (!myMainViewModel.IsInDesignMode)
            {
                // Actually add the tab bar presenter to the main window host-target and show it.
                contentGrid.Children.Insert(0, myTabNavBar);
            }

            AutomationDriver automationDriver = new AutomationDriver();
            automationDriver.LoadScriptFromFile(myArgs.GetAutomationScript());
            if (automationDriver.HasCommand)
            {
                myMainViewModel.AutomationScriptDriver = automationDriver;
            }

            Dispatcher.BeginInvoke(new Action(AutoRecovery), DispatcherPriority.Normal);
            if (myCloseSplash != null)
            {
                myCloseSplash();
            }

            Dispatcher.BeginInvoke(new Action(PriceUpdate), DispatcherPriority.SystemIdle);

            Dispatcher.BeginInvoke(new Action(CheckIfDefaultToBasicEdition), DispatcherPriority.SystemIdle);

            // this is to notify the user that they don't have permissions to store files in the app data folders due to some security policy.
            Dispatcher.BeginInvoke(new Action(CheckIfDirectoryPermissionError), DispatcherPriority.SystemIdle);
        }

        protected override void OnSourceInitialized(EventArgs e)
        {
            // Disable hardware acceleration, rendering in software only
            DisableHardwareAcceleration();

            base.OnSourceInitialized(e);
            HwndSource.FromHwnd(new WindowInteropHelper(this).Handle).AddHook(WndProc);
            Logger.Instance().Trace("MainWin::OnSourceInitialized()");
        }

        /// <summary>
        /// Disable Hardware acceleration
        /// </summary>
        private void DisableHardwareAcceleration()
        {
            try
            {
                HwndSource hwndSource = PresentationSource.FromVisual(this) as HwndSource;
                if (hwndSource != null)
                {
                    if (hwndSource.CompositionTarget != null)
                    {
                        hwndSource.CompositionTarget.RenderMode = RenderMode.SoftwareOnly;
                    }
                    else
                    {
                        Logger.Instance().Info("MainWin.DisableHardwareAcceleration.CompositionTarget.Null");
                    }
                }
                else
                {
                    Logger.Instance().Info("MainWin.DisableHardwareAcceleration.HwndSource.Null");
                }
            }
            catch (Exception e)
            {
                Logger.Instance().Error(e);
            }
        }

        // Listen to the close event
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Logger.Instance().Info("MainWin::Window_Closing()");

            Logger.Instance().Info("MainWin::Window_Closing() - InternetConnectivity metrics start");
            // Publish InternetConnectivity.SessionEnd metrics event

            Dictionary<string, string> customizeProperties = new Dictionary<string, string>();
            customizeProperties["Status"] = NetworkInterface.GetIsNetworkAvailable() ? "Connected" : "NotConnected";
            UseCaseMeditor.EventMediator.Publish("Intuit.Ctg.Map.MetricsEvent", null, new MetricsAggregatorEventArgs("InternetConnectivity.SessionEnd", customizeProperties));

            Logger.Instance().Info("MainWin::Window_Closing() - InternetConnectivity metrics End");

            MainWindowPosition.PersistPosition(this);

            // Internal Shutdown Event -- let observers know not to process new Events
            UseCaseMeditor.CommandMediator.Publish("Intuit.Ctg.Wte.UseCase.Commands.RequestExit", this, EventArgs.Empty);

            // External Shutdown Event -- Close event can be cancelled. Other observers to this may check if we have persisted.
            UseCaseMeditor.CommandMediator.Publish("Intuit.Ctg.Wte.UseCase.Commands.RequestShutdown", this, e);

            try
            {
                if (!e.Cancel)
                {
                    // Disable.
                    IsEnabled = false;
                    Intuit.Ctg.Wte.Service.GlanceScreenShare.GlanceScreenShare.GlanceVisitorHelper.Instance.EndGlanceSessionOnAppQuit();
                }
            }
            catch(Exception ex)
            {
                Logger.Instance().Info("MainWin::Window_Closing(): Exception in IsEnabled setting");
                Logger.Instance().Error(ex); // eat it 
            }
        }

        /// <summary>
        /// Handles the session end messages Windows sends when it shuts down or logs off.
        /// On the query the shutdown request is published and may be cancelled; on the end
        /// of the session the application is asked to shut down.
        /// </summary>
        /// <param name="hwnd">Window Handle</param>
        /// <param name="msg">The message from Windows</param>
        /// <param name="wParam">Additional windows message info depending on msg</param>
        /// <param name="lParam">Additional windows message info depending on msg</param>
        /// <param name="handled">Set when the message was handled</param>
        /// <returns>Status/return code to Windows</returns>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg == WM_QUERYENDSESSION && lParam.ToInt32() == ENDSESSION_CLOSEAPP)
            {
                Logger.Instance().Info("MainWin::WndProc(): WM_QUERYENDSESSION");
                handled = true;

                try
                {
                    handled = true;

                    System.ComponentModel.CancelEventArgs cea = new System.ComponentModel.CancelEventArgs(); // false: not cancel
                    UseCaseMeditor.CommandMediator.Publish("Intuit.Ctg.Wte.UseCase.Commands.RequestShutdown", this, cea);
                    if (cea.Cancel)
                    {
                        return IntPtr.Zero;
                    }

                    return new IntPtr(1); // OK to end session
                }
                catch (Exception ex)
                {
                    Logger.Instance().Info("MainWin::WndProc(): WM_QUERYENDSESSION - Exception during close");
                    Logger.Instance().Error(ex);
                    return IntPtr.Zero;
                }
            }
            else if (msg == WM_ENDSESSION && lParam.ToInt32() == ENDSESSION_CLOSEAPP && wParam.ToInt32() == 1)
            {
                Logger.Instance().Info("MainWin::WndProc(): WM_ENDSESSION");

                try
                {
                    handled = true;

                    // Close event cannot be cancelled any more. 
                    UseCaseMeditor.CommandMediator.Publish("Intuit.Ctg.Wte.UseCase.Commands.ShutdownApplication", this, EventArgs.Empty);
                    return new IntPtr(1); // OK to end session
                }
                catch (Exception ex)
                {
                    Logger.Instance().Info("MainWin::WndProc():  WM_ENDSESSION - Exception during close: ");
                    Logger.Instance().Error(ex);
                    return IntPtr.Zero;
                }
            }

            return IntPtr.Zero;
        }

        private void ShutdownAppGracefully()
        {
            Logger.Instance().Info("MainWin::ShutdownAppGracefully");
            if (Application.Current != null) 
            {
                Application.Current.Shutdown(0);
            }
            else
            {
                Process processOfTheApp = Process.GetCurrentProcess();
                processOfTheApp.Kill();
            }
        }

        [MethodImpl(MethodImplOptions.NoOptimization)]
        private void AutoRecovery()
        {
            myArgs.ProcessCommandLineArguments();
            myArgs = null;
        }

        /// <summary>
        /// Brings the prices of the purchase and upgrade offers up to date once the window is idle.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoOptimization)]
        private void PriceUpdate()
        {
            EntitlementService.Instance.UpdatePrices();
        }

        /// <summary>
        /// Display a alert if default to basic
        /// </summary>
        [MethodImpl(MethodImplOptions.NoOptimization)]
        private void CheckIfDefaultToBasicEdition()
        {
            Action value = delegate()
            {
                EntitlementService.Instance.DefaultToBasicAlert();
            };
            value();
        }

        /// <summary>
        /// this is to notify the user that they don't have permissions to store files in the app data folders due to some security policy.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoOptimization)]
        private void CheckIfDirectoryPermissionError()
        {
            ITaxReturnService taxService = TaxReturnService.Instance;
            if (taxService != null && !string.IsNullOrEmpty(taxService.DirectoryPermissionError))
            {
                AlertEventArgs alrtArgs = new AlertEventArgs(taxService.DirectoryPermissionError, System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                alrtArgs.LegacyError = 113;
                Action showAlert = delegate()
                {
                    UseCaseMeditor.CommandMediator.Publish("Intuit.Ctg.Wte.UseCase.Commands.AlertPrompt", this, alrtArgs);
                };

                showAlert();
            }
        }

        #region IMainView Members

        public void CloseApp()
        {
            Close();
        }

        /// <summary>
        /// This method is called by our View Model to replace the treeview content
        /// </summary>
        /// <param name="control">the user control to make visible instead of the treeview</param>
        public void SetFormListContent(object control)
        {
            if (control == null)
            {
                formsGridColumn.Width = new GridLength(1, GridUnitType.Auto);
                treeHostPanel.Visibility = Visibility.Collapsed;
                mainGridSplitter.Visibility = Visibility.Collapsed;
            }
            else
            {
                formsGridColumn.Width = new GridLength(200, GridUnitType.Star);
                treeHostPanel.Visibility = Visibility.Visible;
                mainGridSplitter.Visibility = Visibility.Visible;
                myMainViewModel.TreeContent = control;
            }
        }

        /// <summary>
        /// Provides a handle to the parent window, which is necessary for the InvokeRequired 
        /// method to work.
        /// </summary>
        /// <returns>An IWin32Window so we don't have to worry about changing the Base presenter</returns>
        public System.Windows.Forms.IWin32Window GetWindowHandle()
        {
            myShim = new WinFormShim(this);
            return myShim;
        }

        Intuit.Ctg.Map.UI.WinFormShim myShim;

        public System.Windows.Controls.MenuItem FileMenuItem
        {
            get { return this.fileMenuItem; }
        }

        public System.Windows.Controls.MenuItem DebugMenuItem
        {
            get { return this.debugMenuItem; }
        }

        #endregion
    }
}
