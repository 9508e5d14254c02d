/*
 * Code-behind for the top navigation bar. It forwards state-purchase and federal-summary events to
 * the use-case mediators. It keeps the Flags and Notifications toggle buttons unchecked once their
 * popups close, and it takes its bindings from the main view model passed to Initialize.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

using Intuit.Ctg.Map;
using Intuit.Ctg.Map.Mediator;
using Intuit.Ctg.Wte.Service;
using Intuit.Ctg.Wte.Service.Delivery;
using Intuit.Ctg.Wte.Service.Notification.ViewModel;
using Intuit.Ctg.Wte.Service.TaxDataModel;
using TurboTax.ViewModel;
using Intuit.Ctg.Wte.UseCase;

namespace TurboTax
{
    /// <summary>
    /// MainTabBar user control.
    /// </summary>
    public partial class MainTabBar : UserControl
    {
        #region Constructor

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MainTabBar()
        {
            InitializeComponent();
            refundMonitorView.DownloadState += DownloadStateEventHandler;
            refundMonitorView.FederalTaxSummary += FederalTaxSummaryEventHandler;
        }
        #endregion


        #region Delegate Methods
        /// <summary>
        /// Empty callback given to the async purchase publish, so its result is ignored.
        /// </summary>
        private void CommandResultHandler(object result)
        {
        }
        #endregion

        #region State purchase
        private void DownloadStateEventHandler(object sender, StateFulfillEventArgs e)
        {
            // Published asynchronously, so the handler returns without waiting for the purchase.
            UseCaseMeditor.CommandMediator.AsyncPublish("Intuit.Ctg.Wte.UseCase.Commands.PurchaseStates", this, e, CommandResultHandler);
        }
        #endregion

        #region TTLive
        // Forwards the FederalTaxSummary event to the use case layer.
        private void FederalTaxSummaryEventHandler(object sender, EventArgs e)
        {
            UseCaseMeditor.EventMediator.Publish("Intuit.Ctg.Wte.UseCase.UseCaseEvents.InvokeFederalTaxSummary", this, e);
        }
        #endregion

        #region Event handlers

        /// <summary>
        /// Initialize the data context for the ViewData data binding.
        /// </summary>
        public void Initialize(MainViewModel myMainViewModel)
        {
            bool isRunningDesignMode = myMainViewModel.IsInDesignMode;
            // Everything bound in the markup resolves against this view model, so Initialize must
            // run before the bindings show data.
            this.DataContext = myMainViewModel;
        }
        #endregion

        #region Flags

        private void FlagsPopup_OnClosed(object sender, EventArgs e)
        {
            // The popup opens from IsChecked and closes by itself on an outside click; unchecking
            // here keeps the button in step, so the next click opens it again.
            flagsButton.IsChecked = false;
        }
        #endregion

        #region Notification

        /// <summary>
        /// Restores the notification list to its default view whenever the notification popup is closed.
        /// </summary>
        private void OnNotificationPopupOnClosed(object sender, EventArgs e)
        {
            notificationsButton.IsChecked = false;
            // Closing also resets the shared notification view model, so the list view shows the
            // next time the popup opens.
            NotificationViewModel.Instance.ShowNotificationsListView = true;
        }

        /// <summary>
        /// Prevents the notification popup from closing when it is clicked inside its child controls.
        /// </summary>
        private void OnNotificationPopupMouseDown(object sender, MouseButtonEventArgs e)
        {
            // Handling the mouse-down stops it from routing further up.
            e.Handled = true;
        }
        #endregion
    }
}
