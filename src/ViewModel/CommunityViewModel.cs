/*
 * Backs a menu item that shows or hides a community panel on a side bar host. Initialize stores
 * the main view and view model, registers a community service, subscribes to side bar visibility
 * events and syncs the state once. After that, the checked state copies the host's
 * LiveCommunityVisible flag in three places: the event handler, the command's CanExecute check and
 * UpdateCommunityVisibility. Running the command sets the host flag to the opposite of the checked
 * state and sends a click metric.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using Intuit.Ctg.Map;
using Intuit.Ctg.Map.Factory;
using Intuit.Ctg.Map.Mediator;
using Intuit.Ctg.Map.ViewModel;
using Intuit.Ctg.Wte.Kernel;
using Intuit.Ctg.Wte.Service.Community;
using Intuit.Ctg.Wte.Service.Interview;
using Intuit.Ctg.Wte.UseCase;

namespace TurboTax.ViewModel
{
    public class CommunityViewModel : ViewModelBase
    {
        private IMainView myMainView;
        private IMainViewModel myMainViewModel;

        /// <summary>
        /// Copies the side bar host's LiveCommunityVisible flag, and ExecuteViewCommunity reads it
        /// to choose the next value.
        /// </summary>
        private bool myCommunityCheckedState = false;

        private Visibility myCommunityMenuVisibility = Visibility.Collapsed;
        private RelayCommand myViewCommunityCommand;

        public void Initialize(IMainView mainView, IMainViewModel mainViewModel)
        {
            myMainView = mainView;
            myMainViewModel = mainViewModel;

            Ioc.Register<ICommunityService>(new CommunityService());

            ServiceMediator.EventMediator.Subscribe(SideBarEvents.LiveCommunityVisibilityChange, VisibilityChange_Handler);

            UpdateCommunityVisibility();
        }

        /// <summary>
        /// Removes the subscription made in Initialize, but only when the object is finalized, so
        /// the handler stays subscribed until then.
        /// </summary>
        ~CommunityViewModel()
        {
            ServiceMediator.EventMediator.Unsubscribe(SideBarEvents.LiveCommunityVisibilityChange, VisibilityChange_Handler);
        }

        private void VisibilityChange_Handler(object sender, EventArgs e)
        {
            // If the sender is null or not an ISideBarHost, the checked state stays as it is.
            if (sender == null)
            {
                return;
            }

            ISideBarHost wteSideBar = sender as ISideBarHost;
            if (wteSideBar != null)
            {
                CommunityCheckedState = wteSideBar?.LiveCommunityVisible == true;
            }
        }

        public void UpdateCommunityVisibility()
        {
            // The menu collapses when there is no main view model or its display mode is Online,
            // and any other mode shows it.
            bool isDeluxeAndPremierVisible = myMainViewModel != null && myMainViewModel.TaxReturnDisplayMode != DisplayTaxReturnMode.Online;
            CommunityMenuVisibility = isDeluxeAndPremierVisible ? Visibility.Visible : Visibility.Collapsed;

            ISideBarHost wteSideBar = Ioc.TryResolve<ISideBarHost>();
            if(wteSideBar != null)
            {
                // Calls the event handler directly so the checked state matches the host right
                // away, without waiting for an event.
                VisibilityChange_Handler(wteSideBar, EventArgs.Empty);
            }
        }

        #region Public Properties

        public bool CommunityCheckedState
        {
            get
            {
                return this.myCommunityCheckedState;
            }
            set
            {
                myCommunityCheckedState = value;
                OnPropertyChanged(nameof(CommunityCheckedState));
            }
        }

        public Visibility CommunityMenuVisibility
        {
            get
            {
                return this.myCommunityMenuVisibility;
            }
            set
            {
                this.myCommunityMenuVisibility = value;
                OnPropertyChanged(nameof(CommunityMenuVisibility));
            }
        }

        #endregion

        #region Commands

        public ICommand ViewCommunityCommand
        {
            get
            {
                if (this.myViewCommunityCommand == null)
                {
                    // Built once on first access and cached. CanExecute reads the
                    // CanExecuteViewCommunity property each time it is asked.
                    this.myViewCommunityCommand = new RelayCommand(() => ExecuteViewCommunity(), () => CanExecuteViewCommunity);
                }
                return this.myViewCommunityCommand;
            }
        }

        private bool CanExecuteViewCommunity
        {
            get
            {
                // While the main overlay is visible, the command is disabled and the checked state
                // is not refreshed.
                if (myMainViewModel != null && myMainViewModel.OverlayVisibility == true)
                {
                    return false;
                }

                ISideBarHost wteSideBar = Ioc.TryResolve<ISideBarHost>();
                if (wteSideBar != null)
                {
                    // Each CanExecute query also updates the checked state from the host and
                    // raises PropertyChanged.
                    CommunityCheckedState = wteSideBar.LiveCommunityVisible;
                }

                return true;
            }
        }

        private void ExecuteViewCommunity()
        {
            if (Logger.Instance().IsTraceEnabled())
            {
                Logger.Instance().Trace(string.Format("CommunityCheckedState = {0}; ExecuteViewCommunity function; CommunityViewModel", CommunityCheckedState.ToString()));
            }

            ISideBarHost wteSideBar = Ioc.TryResolve<ISideBarHost>();
            if (wteSideBar != null)
            {
                // Flips the flag: a checked state of true sets the host to false, and false sets
                // it to true.
                wteSideBar.LiveCommunityVisible = !CommunityCheckedState;
            }

            // The metric is sent even when no side bar host is found.
            var metricsAction = new Dictionary<string, string>() { { "MenuName", "TurboTax Community" } };
            ApplicationUtils.SendMenuItemClickedMetrics(metricsAction);
        }

        #endregion
    }
}
