using System;
using System.Windows;
using Intuit.Ctg.Map;
using Intuit.Ctg.Map.ViewModel;
using Intuit.Ctg.Wte.UseCase;

namespace TurboTax.ViewModel
{
    /// <summary>
    /// View model of the main window: the display mode, the overlay state and the forms list content
    /// it binds, the Debug and Online menu view models, and the bookmarks and community view models,
    /// which it initializes with the view and itself.
    /// </summary>
    public class MainViewModel : ViewModelBase, IMainViewModel
    {
        private readonly IMainView myMainView;
        private readonly DebugViewModel myDebugViewModel = new DebugViewModel();
        private readonly OnlineViewModel myOnlineViewModel = new OnlineViewModel();
        private readonly BookmarksViewModel myBookmarksViewModel = new BookmarksViewModel();
        private readonly CommunityViewModel myCommunityViewModel = new CommunityViewModel();
        private bool myOverlayVisibility;
        private object myTreeContent;
        private DisplayTaxReturnMode myTaxReturnDisplayMode = DisplayTaxReturnMode.NoTaxReturn;

        /// <summary>
        /// Initializes a new instance of the MainViewModel class for the main window.
        /// </summary>
        public MainViewModel(IMainView mainView)
        {
            myMainView = mainView;
        }

        /// <summary>
        /// Initializes the bookmarks and community view models, telling the splash screen as it goes.
        /// Without a status action the splash screen's own view model shows the text.
        /// </summary>
        public void Initialize(Window splashWindow, Action<string> updateSplashStatus)
        {
            SplashScreenView splashScreen = splashWindow as SplashScreenView;
            if (updateSplashStatus == null && splashScreen != null)
            {
                updateSplashStatus = splashScreen.ViewModel.UpdateStatusText;
            }

            updateSplashStatus?.Invoke("Loading bookmarks...");
            myBookmarksViewModel.Initialize(myMainView, this);
            updateSplashStatus?.Invoke("Loading the community...");
            myCommunityViewModel.Initialize(myMainView, this);
        }

        /// <summary>
        /// Called when the main window has loaded: the window starts on the home screen.
        /// </summary>
        public void Loaded()
        {
            Logger.Instance().Info("MainViewModel.Loaded");
            TaxReturnDisplayMode = DisplayTaxReturnMode.TRM;
        }

        public DebugViewModel DebugVM
        {
            get { return myDebugViewModel; }
        }

        public OnlineViewModel OnlineVM
        {
            get { return myOnlineViewModel; }
        }

        /// <summary>
        /// The automation script given with /auto: on the command line, when it holds commands.
        /// </summary>
        public AutomationDriver AutomationScriptDriver { get; set; }

        /// <summary>
        /// True while an overlay covers the main window.
        /// </summary>
        public bool OverlayVisibility
        {
            get
            {
                return myOverlayVisibility;
            }

            set
            {
                myOverlayVisibility = value;
                OnPropertyChanged("OverlayVisibility");
            }
        }

        /// <summary>
        /// The control shown in place of the forms list (bound in MainWin.xaml).
        /// </summary>
        public object TreeContent
        {
            get
            {
                return myTreeContent;
            }

            set
            {
                myTreeContent = value;
                OnPropertyChanged("TreeContent");
            }
        }

        /// <summary>
        /// The mode the tax return is shown in; the community menu follows it.
        /// </summary>
        public DisplayTaxReturnMode TaxReturnDisplayMode
        {
            get
            {
                return myTaxReturnDisplayMode;
            }

            set
            {
                myTaxReturnDisplayMode = value;
                OnPropertyChanged("TaxReturnDisplayMode");
                myCommunityViewModel.UpdateCommunityVisibility();
            }
        }
    }
}
