/*
 * Holds configuration key constants and the view model behind the bookmarks menu item. The view
 * model enables bookmarks when the use-case mediator announces a created tax return project, and
 * disables them on Hide or shutdown. Initialize must be called with the main view and view model,
 * and it also registers a new bookmarks service in the container. The view-bookmarks command reads
 * the side bar host's visibility into the checked state, which is stored in preferences; running
 * the command flips that visibility and sends a menu metric. The finalizer unsubscribes and stops
 * whichever bookmarks service the container resolves.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using Intuit.Ctg.Map;
using Intuit.Ctg.Map.Factory;
using Intuit.Ctg.Map.Mediator;
using Intuit.Ctg.Map.ViewModel;
using Intuit.Ctg.Wte.Kernel;
using Intuit.Ctg.Wte.Kernel.Config;
using Intuit.Ctg.Wte.Service.Bookmarks;
using Intuit.Ctg.Wte.Service.Bookmarks.Bookmarks;
using Intuit.Ctg.Wte.Service.Interview;
using Intuit.Ctg.Wte.UseCase;

namespace TurboTax.ViewModel
{
    /// <summary>
    /// Configuration keys used by the view models
    /// </summary>
    public abstract class ConfigurationKeys
    {
        /// <summary>
        /// Configuration key for Bookmarks Display state.
        /// </summary>
        public const string BookmarksDisplayState = "Intuit.Ctg.Wte.UseCase.Bookmarks.DisplayBookmarks";

        /// <summary>
        /// Configuration key for IsAccountingSupported feature.
        /// </summary>
        public const string IsAccountingSupported = "Intuit.Ctg.Wte.TurboTaxW.ViewModel.TaxReturnViewModel.IsAccountingSupported";

        /// <summary>
        /// Configuration key for IsItsDeductible feature.
        /// </summary>
        public const string IsItsDeductibleSupported = "Intuit.Ctg.Wte.TurboTaxW.ViewModel.TaxReturnViewModel.IsItsDeductibleSupported";

        /// <summary>
        /// Configuration key for IsDisplayAttachments feature. 
        /// </summary>
        public const string IsDisplayAttachments = "Intuit.Ctg.Wte.TurboTaxW.ViewModel.FormsViewModel.IsDisplayAttachments";

        /// <summary>
        /// Configuration key for TurboTax Financial.
        /// </summary>
        public const string IsFinancialSupported = "Intuit.Ctg.Wte.TurboTaxW.ViewModel.TaxReturnViewModel.IsFinancialSupported";

        /// <summary>
        /// Configuration key for RefundMonitor Feature.
        /// </summary>
        public const string IsRefundMonitorSupported = "Intuit.Ctg.Wte.TurboTaxW.ViewModel.TaxReturnViewModel.IsRefundMonitorSupported";
    }

    /// <summary>
    /// viewmodel class for Bookmarks of TurboTax
    /// </summary>
    public class BookmarksViewModel : ViewModelBase, IShutdownAware
    {
        // Views
        private IMainView myMainView;

        // Models
        private IMainViewModel myMainViewModel;

        // state variables
        private bool myBookmarksCheckedState;
        /// <summary>
        /// Set by Show, cleared by Hide and Shutdown, and never persisted.
        /// </summary>
        private bool myBookmarksEnabledState;
        private bool myBookmarksDebugFeaturesActive;

        // commands
        private RelayCommand myViewBookmarksCommand;
        private RelayCommand mySetDebugForBookmarksCommand;

        /// <summary>
        /// Initializes a new instance of the BookmarksViewModel class
        /// </summary>
        [MethodImpl(MethodImplOptions.NoOptimization)]
        public BookmarksViewModel() : base()
        {
            // This subscription is how a newly created tax return project enables bookmarks
            // through Show.
            UseCaseMeditor.EventMediator.Subscribe("Intuit.Ctg.Wte.UseCase.UseCaseEvents.TaxReturnProjectCreated", this.TaxReturnProjectCreated);
        }

        /// <summary>
        /// Destructor for BookmarksViewModel class
        /// </summary>
        ~BookmarksViewModel()
        {
            // Runs when the object is collected; the handler is removed with the same event name
            // and delegate that the constructor used.
            UseCaseMeditor.EventMediator.Unsubscribe("Intuit.Ctg.Wte.UseCase.UseCaseEvents.TaxReturnProjectCreated", this.TaxReturnProjectCreated);
            IBookmarks bookmarksService = Ioc.TryResolve<IBookmarks>();
            // The null check covers a container with no bookmarks service registered.
            if (bookmarksService != null)
            {
                bookmarksService.Stop();
            }
        }

        // Event subscriptions
        private void TaxReturnProjectCreated(object sender, EventArgs e)
        {
            this.Show();
        }

        // Bind the view to the viewModel
        public void Initialize(IMainView mainView, IMainViewModel mainViewModel)
        {
            myMainView = mainView;
            myMainViewModel = mainViewModel;

            // Each call constructs a new BookmarksService for IBookmarks, so calling Initialize
            // twice builds two services.
            Ioc.Register<IBookmarks>(new BookmarksService());

            // On a new instance the field is already false, so this assignment neither writes the
            // preference nor raises PropertyChanged; it only takes effect if the state was true.
            BookmarksCheckedState = false;
        }

        #region Public Functions
        public void Show()
        {
            BookmarksEnabledState = true;
        }

        public void Hide()
        {
            BookmarksEnabledState = false;
        }

        // Bookmarks Specific Code
        public bool BookmarksCheckedState
        {
            get { return myBookmarksCheckedState; }
            set
            {
                // The preference is written only on a real change, such as false to true, and
                // PropertyChanged follows the write.
                if (myBookmarksCheckedState != value)
                {
                    myBookmarksCheckedState = value;
                    ConfigManager.SetBoolean(
                        ConfigConst.WntaPreferences,
                        "Intuit.Ctg.Wte.UseCase.Bookmarks.DisplayBookmarks",
                        myBookmarksCheckedState);
                    OnPropertyChanged("BookmarksCheckedState");
                }
            }
        }

        public bool BookmarksEnabledState
        {
            get
            {
                return myBookmarksEnabledState;
            }

            set
            {
                if (myBookmarksEnabledState != value)
                {
                    myBookmarksEnabledState = value;
                    OnPropertyChanged("BookmarksEnabledState");
                }
            }
        }

        public bool BookmarksDebugFeaturesActive
        {
            get
            {
                return myBookmarksDebugFeaturesActive;
            }
            set
            {
                myBookmarksDebugFeaturesActive = value;
                OnPropertyChanged("BookmarksDebugFeaturesActive");
            }
        }

        public ICommand ViewBookmarksCommand
        {
            get
            {
                if (myViewBookmarksCommand == null)
                {
                    myViewBookmarksCommand = new RelayCommand(
                       () => { this.ExecuteViewBookmarks(); },
                       () => { return this.CanExecuteViewBookmarks; });
                }

                return myViewBookmarksCommand;
            }
        }

        private bool CanExecuteViewBookmarks
        {
            get
            {
                // While the main overlay is showing, the command is disabled and the checked state
                // is not refreshed.
                if (myMainViewModel != null && myMainViewModel.OverlayVisibility)
                {
                    return false;
                }

                ISideBarHost host = Ioc.TryResolve<ISideBarHost>();
                if (host != null)
                {
                    // Querying CanExecute syncs the checked state from the side bar, and through
                    // the setter may write the preference, so the menu check follows visibility
                    // changes made elsewhere.
                    this.BookmarksCheckedState = host.BookmarksVisible;
                }

                return true; 
            }
        }

        private void ExecuteViewBookmarks()
        {
            ISideBarHost host = Ioc.TryResolve<ISideBarHost>();
            if (host != null)
            {
                // Visibility becomes the opposite of the current checked state, so a checked state
                // of true hides the bookmarks; the checked state itself is updated the next time
                // CanExecute is queried.
                host.BookmarksVisible = !this.BookmarksCheckedState;
            }

            Dictionary<string, string> properties = new Dictionary<string, string>
            {
                { "MenuName", "Flags" }
            };
            // The metric is sent whether or not a side bar host was found.
            ApplicationUtils.SendMenuItemClickedMetrics(properties);
        }

        public ICommand SetDebugForBookmarksCommand
        {
            get
            {
                if (mySetDebugForBookmarksCommand == null)
                {
                    mySetDebugForBookmarksCommand = new RelayCommand(
                               () => { this.ExecuteDebugCheck(); },
                               () => { return this.CanExecuteDebug; });
                }

                return mySetDebugForBookmarksCommand;
            }
        }

        private bool CanExecuteDebug
        {
            // Always false, so the debug command can never execute.
            get { return false; }
        }

        private void ExecuteDebugCheck()
        {
        }

        #endregion

        #region IShutdownAware Members

        bool IShutdownAware.CanShutdown()
        {
            // Bookmarks never block shutdown.
            return true;
        }

        void IShutdownAware.Shutdown()
        {
            // Shutdown has the same effect as Hide, and the checked preference is left as it was.
            this.BookmarksEnabledState = false;
        }

        #endregion
    }
}
