/*
 * Drives the main form between four display modes (TRM, plain interview, split interview/forms and
 * forms), each set by a SetUp method that returns early when myTaxReturnDisplayMode already names
 * that mode. A switch shows or hides panels, starts or stops the home base, interview, forms and
 * community controllers, and moves menu command routing between the forms and interview
 * controllers. Requests arrive through SwitchModeHandler and the interview controller's events.
 * Forms mode saves the mode it replaced, so a later return to the interview restores plain or
 * split view. Above 96 DPI the heading bar's mode buttons are resized and repositioned.
 */
using System;
using System.Windows.Forms;
using System.Resources;
using System.Drawing;
using System.Drawing.Imaging;

using Intuit.Ctg.Map;
using Intuit.Ctg.Map.UI;
using Intuit.Ctg.Map.UI.WinForm;
using Intuit.Ctg.Wte.UseCase;
using Intuit.Ctg.Wte.Kernel;
using Intuit.Ctg.Wte.UseCase.Interview;
using Intuit.Ctg.Wte.UseCase.Startup;
using Intuit.Ctg.Wte.UseCase.TaxReturn;
using Intuit.Ctg.Wte.UseCase.Help;
using Intuit.Ctg.Wte.UseCase.HomeBase;
using Intuit.Ctg.Wte.UseCase.Forms;
using Intuit.Ctg.Wte.UseCase.LiveCommunity;
using Intuit.Ctg.Wte.Service.Entitlement;
using Intuit.Ctg.Wte.Service.Reporter;
using Intuit.Ctg.Wte.Service.TaxDataModel;

namespace TurboTax
{
	public partial class Main : Form
	{
		#region private member fields
		/// <summary>
		/// Default window width and height in pixels, and whether the window starts maximized.
		/// </summary>
		private const int kDefaultWidth = 1024;
		private const int kDefaultHeight = 768;
		private const bool kDefaultMaximized = true;

		/// <summary>
		/// Mode now shown; starts as NoTaxReturn, and each SetUp method compares against it so it
		/// skips work when that mode is already active.
		/// </summary>
		private DisplayTaxReturnMode myTaxReturnDisplayMode = DisplayTaxReturnMode.NoTaxReturn;
		/// <summary>
		/// Mode in effect just before forms mode was entered; read when the interview asks to
		/// switch back.
		/// </summary>
		private DisplayTaxReturnMode myRestoreInterviewDisplayMode = DisplayTaxReturnMode.NoTaxReturn;

		private bool myCoreClosed = false;
		private bool myHasCalculatorButton = false;
		/// <summary>
		/// True between StartFormsMode and StopFormsMode; SetUpTrmDisplayMode also clears it
		/// directly.
		/// </summary>
		private bool myFormsModeRunning = false;
		private bool myMainAppClosed = false;

		/// <summary>
		/// Locates the correct command controller for tool strip menu commands.
		/// </summary>
		private CommandController myActiveCommandController = new CommandController();
		private HomeBaseUseCaseController myHomeBaseController;
		private TaxReturnUseCaseController myTaxReturnController;
		private HelpUseCaseController myHelpController;
		private FeedbackUseCaseController myFeedbackController;
		private InterviewUseCaseController myInterviewController;
		private StartupUseCaseController myApplicationStartupController;
		private FormsUseCaseController myFormsController;
		private CommunityController myCommunityController;

		private IWorkspace myHelpWorkspace;
		/// <summary>
		/// Shared by the forms controller, which gets it as its dialog area, and by the interview,
		/// which is resumed in it when forms mode ends.
		/// </summary>
		private IWorkspace myDialogWorkspace;
		private IWorkspace myTaxReturnManagerWorkspace;
		private IWorkspace myHeadingWorkspace;
		/// <summary>
		/// Set only while forms mode runs, and set to null when it stops.
		/// </summary>
		private IWorkspace openFormsWorkspace;
		/// <summary>
		/// Replaced with a new wrapper each time the community controller is started or opened: on
		/// liveCommunityPanel in TRM mode, on the interview's own panel otherwise.
		/// </summary>
		private IWorkspace myCommunityWorkspace;

		private System.ComponentModel.IContainer components;

		private string[] commandLineArgs;

		private System.Windows.Forms.MenuStrip menuStrip;
		private System.Windows.Forms.StatusStrip statusStrip;
		/// <summary>
		/// Visible and docked to fill in both interview modes, hidden in TRM mode.
		/// </summary>
		private System.Windows.Forms.Panel dialogPanel;
		private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem newTaxReturnToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem openTaxReturnToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem recentFilesToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem exitToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem viewToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.ToolStripMenuItem fileSaveMenuItem;
		private System.Windows.Forms.ToolStripMenuItem fileSaveAsMenuItem;
		private System.Windows.Forms.ToolStripMenuItem passwordMenuItem;
		private System.Windows.Forms.ToolStripMenuItem saveToPDFMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem removeStateToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private System.Windows.Forms.ToolStripMenuItem printMenuItem;
		private System.Windows.Forms.ToolStripMenuItem editStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem undoToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
		private System.Windows.Forms.ToolStripMenuItem cutToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem copyToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem pasteToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripMenuItem overrideToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem addSupportingDetailsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem markEstimatedToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem printTestPageToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem helpToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem moreAboutThisScreenToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem aboutToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem toolsStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem onlineStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem taxSummaryToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem transferTaxReturnToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem debugToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem showHiddenFormToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem legacyAppNotWorkingToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem downloadStateToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem oneclickUpdatesToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator8;
		private System.Windows.Forms.ToolStripMenuItem updateHistoryToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem connectionPreferencesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem irsPublicationsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem TaxTopicVideosToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator9;
		private System.Windows.Forms.ToolStripMenuItem TurboTaxTipsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem TroubleshootingToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator10;
		private System.Windows.Forms.ToolStripMenuItem ServiceAndSupportToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem LiveTaxAdviceToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem SendUsFeedbackToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator11;
		private System.Windows.Forms.ToolStripMenuItem taxHistoryToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem problemReporterToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem crashManagedToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem crashUnmanagedToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem removeImportToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator12;
		private System.Windows.Forms.ToolStripMenuItem upgradeToolStripMenuItem;
		private System.Windows.Forms.ToolStripStatusLabel statusPrompt;
		private System.Windows.Forms.ToolStripProgressBar statusProgress;
		private System.Windows.Forms.ToolStripMenuItem showTaxDebugWindowToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem finalReviewToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator17;
		private System.Windows.Forms.ToolStripMenuItem topicListToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator18;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator19;
		private System.Windows.Forms.ToolStripMenuItem orderSummaryToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem importMenuItem;
		private System.Windows.Forms.ToolStripMenuItem fromAccountingSoftwareToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem fromFinancialPartnerToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem fromItsDeductibleOnlineToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem fromTurboTaxEstimatedTaxesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem formsViewToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem easyStepViewToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem installCaliforniaToolStripMenuItem;
		/// <summary>
		/// Visible only while forms mode is running.
		/// </summary>
		private System.Windows.Forms.ToolStripMenuItem formsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem quickZoomToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem removeFormToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator13;
		private System.Windows.Forms.ToolStripMenuItem linkFieldToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem selectLineToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator14;
		private System.Windows.Forms.ToolStripMenuItem findNextErrorToolStripMenuItem;
		/// <summary>
		/// Panel1Collapsed is set false only by SetUpFormsDisplayMode; TRM and both interview modes
		/// collapse it.
		/// </summary>
		private System.Windows.Forms.SplitContainer mainContentContainer;
		/// <summary>
		/// Hidden in TRM mode. Its height is used to centre the mode check editors vertically, and
		/// its width shrinks with DPI.
		/// </summary>
		private System.Windows.Forms.FlowLayoutPanel viewControlsLayoutPanel;
		/// <summary>
		/// Wrapped as the open-forms workspace each time forms mode starts.
		/// </summary>
		private System.Windows.Forms.Panel formsListPanel;
		private System.Windows.Forms.Label viewsLabel;
		/// <summary>
		/// The three mode check editors, laid out side by side at a fixed size on high-DPI screens.
		/// </summary>
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor interviewModeCheck;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor formsModeCheck;
		private Infragistics.Win.UltraWinEditors.UltraCheckEditor interviewFormsModeCheck;
		private Infragistics.Win.UltraWinToolTip.UltraToolTipManager toolTipManager;
		private System.Windows.Forms.ToolStripMenuItem turboTaxWebSiteToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem internetConnectionSetupToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator15;
		private System.Windows.Forms.ToolStripMenuItem statusBarToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem smartWorksheetsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem calculatorToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator20;
		private System.Windows.Forms.ToolStripMenuItem electronicFilingToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem fileElectronicallyToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem checkElectronicFilingStatusToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem printElectronicFilingFormsToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem printElectronicFilingPostmarkToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem showElectronicFilingStatusHistoryToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem showElectronicFilingCustomerServiceMessagesToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem alternateElectronicFilingStatusToolStripMenuItem;
		private System.Windows.Forms.TableLayoutPanel mainLayoutTable;
		/// <summary>
		/// These panels hold the home base view; their size limits and scroll minimums are reset
		/// when the home base has no live community.
		/// </summary>
		private System.Windows.Forms.Panel trmPanel;
		private System.Windows.Forms.Panel trmViewPanelHolder;
		private System.Windows.Forms.Panel trmViewPanel;
		private System.Windows.Forms.Panel myRefundMonitorPanel;
		private System.Windows.Forms.ToolStripMenuItem guideMeToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator16;
		private System.Windows.Forms.ToolStripMenuItem splitViewToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem findPreviousErrorToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator21;
		private System.Windows.Forms.ToolStripMenuItem jumpToInterviewTopicToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem interviewTopicsMenuItem;
		/// <summary>
		/// The holder is hidden when the home base has no live community; liveCommunityPanel hosts
		/// the community workspace in TRM mode.
		/// </summary>
		private System.Windows.Forms.Panel liveCommunityHolder;
		private System.Windows.Forms.Panel liveCommunityPanel;
		/// <summary>
		/// Its background image is stretched above 96 DPI.
		/// </summary>
		private System.Windows.Forms.Panel headerLayoutPanel;
		private System.Windows.Forms.ToolStripMenuItem formErrorsToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator22;
		private System.Windows.Forms.ToolStripMenuItem copyLiveCommunityUrlToClipboardToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem myCTaxDataToolStripMenuItem;
		/// <summary>
		/// Made visible by every mode setup.
		/// </summary>
		private ProductBanner productBanner;
		/// <summary>
		/// In TRM mode the help button is shown and the print button hidden.
		/// </summary>
		private Infragistics.Win.Misc.UltraButton buttonPrintCenter;
		private Infragistics.Win.Misc.UltraButton buttonHelpCenter;
		private System.Windows.Forms.ToolStripMenuItem copyUrToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem copyTopicIDsToClipboardToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem copyAllInfoToClipboardToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem allowTaxDebugWindowToolStripMenuItem;
		private Infragistics.Win.Misc.UltraButton buttonCalculator;
		private System.Windows.Forms.ToolStripMenuItem addFormToolStripMenuItem;
		private System.Windows.Forms.Panel headingPanel;
		private System.Windows.Forms.ToolStripMenuItem releaseDebuggingToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem liveCommunityToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem homeBaseViewToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem homeBaseLiveCommunityToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem crashManagedbackgroundToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem crashUnmanagedpostMessageToolStripMenuItem;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator23;
		private System.Windows.Forms.ToolStripMenuItem sortTableToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem deleteTableRowToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem insertTableRowToolStripMenuItem;
		private System.Windows.Forms.ToolStripMenuItem useInternalFileDialogsToolStripMenuItem;
		#endregion


		/// <summary>
		/// Reads the form's current horizontal and vertical DPI from a Graphics object that is
		/// disposed once the values are read, then passes them to the heading bar adjustment.
		/// </summary>
		private void AdjustDisplayForHigherDpi()
		{
		    using(Graphics graphics = CreateGraphics())
		    {
                float dpiX = graphics.DpiX;
                float dpiY = graphics.DpiY;
                AdjustHeadingBarForDpi(dpiX, dpiY);
		    }
		}

        private void AdjustHeadingBarForDpi(float dpiX, float dpiY)
        {
            try
            {
                // 96 DPI is the Windows 100% scaling baseline. At or below it nothing changes, so
                // a standard display keeps the designer layout; either axis above 96 triggers the
                // adjustment.
                if (dpiX > 96 || dpiY > 96)
                {
                    SizeAndMoveViewModeButtons(dpiX, dpiY);
                    ResizeContentAndLiveCommunityAreas(dpiX, dpiY);
                    headerLayoutPanel.BackgroundImageLayout = ImageLayout.Stretch;
                }
            }
            catch (ArithmeticException ae)
            {
                // An arithmetic failure, such as an overflow during the scaling, is logged and
                // swallowed so the form still opens. Any steps already done, such as moving the
                // buttons, stay applied.
                Logger.Instance().Error(ae);
            }
        }

        /// <summary>
        /// Gives all three mode check editors the same fixed 69x37 size, centres each vertically in
        /// the layout panel, and places them left to right with no gap. The panel is then narrowed
        /// by the DPI ratio.
        /// </summary>
        private void SizeAndMoveViewModeButtons(float dpiX, float dpiY)
        {
            Size container = viewControlsLayoutPanel.Size;
            Size tiny = new Size(69, 37);
            interviewModeCheck.Size = tiny;
            Point interviewModeLocation = interviewModeCheck.Location;
            // Integer division rounds down: a 50-pixel-high panel gives (50 - 37) / 2 = 6.
            interviewModeLocation.Y = (container.Height - tiny.Height)/2;
            interviewModeCheck.Location = interviewModeLocation;

            formsModeCheck.Size = tiny;
            Point formsModeLocation = formsModeCheck.Location;
            // Each button starts where the previous one ends, so the interview button keeps its X
            // and the other two follow at 69-pixel steps.
            formsModeLocation.X = interviewModeCheck.Location.X + interviewModeCheck.Size.Width;
            formsModeLocation.Y = (container.Height - tiny.Height) / 2;
            formsModeCheck.Location = formsModeLocation;

            interviewFormsModeCheck.Size = tiny;
            Point interviewFormsModeLocation = interviewFormsModeCheck.Location;
            interviewFormsModeLocation.X = formsModeCheck.Location.X + formsModeCheck.Size.Width;
            interviewFormsModeLocation.Y = (container.Height - tiny.Height) / 2;
            interviewFormsModeCheck.Location = interviewFormsModeLocation;

            // Width is scaled by 96/dpiX and truncated: a 300-pixel panel becomes 300 * 96 / 120 =
            // 240 at 120 DPI, and 200 at 144 DPI. Height is left unchanged.
            Size resize = viewControlsLayoutPanel.Size;
            resize.Width = (int)(((double)resize.Width*96)/dpiX);
            viewControlsLayoutPanel.Size = resize;
        }

        private void ResizeContentAndLiveCommunityAreas(float dpiX, float dpiY)
        {
        }

		#region Application methods

		/// <summary>
		/// Switches to TRM mode: collapses the split container, hides the interview controls,
		/// starts the community controller on the form's own live community panel, stops the
		/// interview and open forms, and starts the home base controller in the TRM workspace.
		/// </summary>
		private void SetUpTrmDisplayMode()
		{
			// With no return open yet, the live community panel is shown. Control then falls
			// through to the next block, because NoTaxReturn is not TRM.
			if (myTaxReturnDisplayMode == DisplayTaxReturnMode.NoTaxReturn)
			{
				mainContentContainer.Panel1Collapsed = true;
				liveCommunityPanel.Visible = true;
			}

			if (myTaxReturnDisplayMode != DisplayTaxReturnMode.TRM)
			{
                mainContentContainer.Panel1Collapsed = true;
				productBanner.Visible = true;
                buttonHelpCenter.Visible = true;
                buttonPrintCenter.Visible = false;
				dialogPanel.Visible = false;
				viewControlsLayoutPanel.Visible = false;

                myCommunityWorkspace = new PanelWorkspaceProxy(liveCommunityPanel);
                myCommunityController.Start(myCommunityWorkspace);
                
				// Interview and forms are stopped directly rather than through StopFormsMode, so
				// the interview is not resumed and the command controller is not changed.
				myInterviewController.Stop();

				// Clearing the flag here lets a later StartFormsMode run again.
				myFormsModeRunning = false;
				myFormsController.StopOpenForms();

				// The mode is recorded before the home base starts, so a repeated call returns at
				// once.
				myTaxReturnDisplayMode = DisplayTaxReturnMode.TRM;

				trmViewPanel.Dock = DockStyle.Fill;
				
				myHomeBaseController.Start(myTaxReturnManagerWorkspace);

                // Without a live community pane, the holder is hidden and every size limit and
                // scroll minimum on the three TRM panels is cleared to an empty size. The home
                // page then fills the form, and only trmViewPanelHolder scrolls.
                if (!myHomeBaseController.HasLiveCommunity)
                {
                    liveCommunityHolder.Visible = false;

                    // Reset the sizes to fill the form for the home page.
                    trmViewPanel.Dock = DockStyle.Fill;
                    trmViewPanel.AutoScroll = false;
                    trmViewPanel.AutoScrollMinSize = new Size();
                    trmViewPanelHolder.MaximumSize = new Size();
                    trmViewPanelHolder.MinimumSize = new Size();
                    trmViewPanelHolder.Dock = DockStyle.Fill;
                    trmViewPanelHolder.AutoScroll = true;
                    trmViewPanelHolder.AutoScrollMinSize = new Size();
                    trmPanel.Dock = DockStyle.Fill;
                    trmPanel.AutoScroll = false;
                    trmPanel.MaximumSize = new Size();
                    trmPanel.MinimumSize = new Size();
                    trmPanel.AutoScrollMinSize = new Size();
                }

				trmViewPanel.Visible = true;
			}
		}

		/// <summary>
		/// Enters split view: hides the TRM panel, shows the dialog panel filling the content area,
		/// leaves forms mode if it was running, and enables split view on the interview controller.
		/// </summary>
		private void SetUpInterviewFormsDisplayMode()
		{
			if (myTaxReturnDisplayMode != DisplayTaxReturnMode.InterviewFormsMode)
			{
				productBanner.Visible = true;
				trmViewPanel.Visible = false;
				viewControlsLayoutPanel.Visible = true;
				mainContentContainer.Panel1Collapsed = true;
				dialogPanel.Visible = true;
				PositionToolbarControls();

				// StopFormsMode runs first: it resumes the interview in the dialog workspace and
				// returns commands to the interview controller. Split view is enabled after that.
				StopFormsMode();
				myInterviewController.SplitViewEnabled = true;

				myTaxReturnDisplayMode = DisplayTaxReturnMode.InterviewFormsMode;

				dialogPanel.Dock = DockStyle.Fill;

                ViewCheckState();
			}
		}

		/// <summary>
		/// A trial licence gets the purchase dialog. Otherwise the current mode is saved in
		/// myRestoreInterviewDisplayMode, the split container's first panel is expanded, and forms
		/// mode is started.
		/// </summary>
		private void SetUpFormsDisplayMode()
		{
            //  first check for trial
            if (EntitlementService.Instance.IsTrial())
            {
                EntitlementPresenter.InvokePurchaseDialog(new TrialItem());
            }
			// IsTrial is checked again after the dialog; if it still returns true, nothing else
			// happens and the mode stays as it was.
			if ((myTaxReturnDisplayMode != DisplayTaxReturnMode.FormsMode) && (!EntitlementService.Instance.IsTrial()))
			{
				myRestoreInterviewDisplayMode = myTaxReturnDisplayMode;
				mainContentContainer.Panel1Collapsed = false;
				// StartFormsMode calls back into this method. On that re-entry myFormsModeRunning
				// is already true, so StartFormsMode skips its body and the inner call sets
				// FormsMode; the recursion stops after one level. The saved restore mode is the
				// same on both passes.
				StartFormsMode();

				myTaxReturnDisplayMode = DisplayTaxReturnMode.FormsMode;
                ViewCheckState();
				PositionToolbarControls();
			}
		}

		/// <summary>
		/// Enters plain interview view. The panel layout is the same as split view, but split view
		/// is disabled on the interview controller after forms mode is left.
		/// </summary>
		private void SetUpInterviewMode()
		{
			if (myTaxReturnDisplayMode != DisplayTaxReturnMode.InterviewMode)
			{
				productBanner.Visible = true;
				trmViewPanel.Visible = false;
				viewControlsLayoutPanel.Visible = true;
				mainContentContainer.Panel1Collapsed = true;
				dialogPanel.Visible = true;
				StopFormsMode();
				myInterviewController.SplitViewEnabled = false;

				myTaxReturnDisplayMode = DisplayTaxReturnMode.InterviewMode;
				dialogPanel.Dock = DockStyle.Fill;
                ViewCheckState();
				PositionToolbarControls();
			}
		}

		/// <summary>
		/// Starts forms mode once. It wraps formsListPanel as the open-forms workspace, starts the
		/// forms controller with it and the dialog workspace, routes menu commands to the forms
		/// controller, shows the Forms menu, stops the community controller and suspends the
		/// interview.
		/// </summary>
		private void StartFormsMode()
		{
            //  first check for trial
            if (EntitlementService.Instance.IsTrial())
            {
                EntitlementPresenter.InvokePurchaseDialog(new TrialItem());
            }
			if ((myFormsModeRunning == false) && (!EntitlementService.Instance.IsTrial()))
			{
				// The flag is set before SetUpFormsDisplayMode is called. This stops that call
				// from starting forms mode a second time.
				myFormsModeRunning = true;
				openFormsWorkspace = new PanelWorkspaceProxy(formsListPanel);
				myFormsController.StartOpenForms(openFormsWorkspace, myDialogWorkspace);
				myActiveCommandController.CurrentController = myFormsController;
				SetUpFormsDisplayMode();
				formsToolStripMenuItem.Visible = true;
				myCommunityController.Stop();
				myInterviewController.SuspendInterview();
				PositionToolbarControls();
			}
		}

		/// <summary>
		/// When forms mode is running, undoes StartFormsMode: stops the open forms, drops the
		/// workspace, hides the Forms menu, resumes the interview in the dialog workspace,
		/// refreshes the community controller and routes commands back to the interview controller.
		/// Otherwise it does nothing.
		/// </summary>
		private void StopFormsMode()
		{
			if (myFormsModeRunning == true)
			{
				myFormsModeRunning = false;
				myFormsController.StopOpenForms();
				openFormsWorkspace = null;
				formsToolStripMenuItem.Visible = false;
				myInterviewController.ResumeInterview(myDialogWorkspace);
				myCommunityController.Refresh();
				myActiveCommandController.CurrentController = myInterviewController;
				PositionToolbarControls();
			}
		}
		#endregion

		#region Event Handlers and delegates
		/// <summary>
		/// Handles a mode switch request. Arguments of any other type are ignored, only the Forms
		/// and Interview modes are acted on, and the return value is always null.
		/// </summary>
		private object SwitchModeHandler(
			object sender,
			EventArgs args )
		{
			SwitchActiveModeEventArgs switchModeArgs = args as SwitchActiveModeEventArgs;

			if( null == switchModeArgs )
				return null;

			switch( switchModeArgs.NewMode )
			{
				case SwitchActiveModeEventArgs.Mode.Forms:
					SetUpFormsDisplayMode();
					break;
				case SwitchActiveModeEventArgs.Mode.Interview:
					SetUpInterviewMode();
					break;
			}

			return null;
		}

		/// <summary>
		/// When the interview creates its view, the community controller is restarted inside the
		/// interview's own live community panel, replacing the workspace used in TRM mode.
		/// </summary>
		private void myInterviewController_CreatedView(object sender, EventArgs e)
		{
			myCommunityWorkspace = new PanelWorkspaceProxy(myInterviewController.LiveCommunityPanel);
			myCommunityController.Start(myCommunityWorkspace);
		}
		
		/// <summary>
		/// Acts only in forms mode and returns to the view saved on entry: split view if that was
		/// InterviewFormsMode, plain interview for any other saved mode, including TRM.
		/// </summary>
		private void myInterviewController_SwitchToInterview(object sender, EventArgs e)
		{
			if (myTaxReturnDisplayMode == DisplayTaxReturnMode.FormsMode)
			{
				if (myRestoreInterviewDisplayMode == DisplayTaxReturnMode.InterviewFormsMode)
				{
					SetUpInterviewFormsDisplayMode();
				}
				else
				{
					SetUpInterviewMode();
				}
			}
		}

		/// <summary>
		/// Leaving split view goes to plain interview; the event is ignored in any other mode.
		/// </summary>
		private void myInterviewController_EndSplitMode(object sender, EventArgs e)
		{
			if (myTaxReturnDisplayMode == DisplayTaxReturnMode.InterviewFormsMode)
			{
				SetUpInterviewMode();
			}
		}

		/// <summary>
		/// Split view is entered only from plain interview, so the request is ignored in forms or
		/// TRM mode.
		/// </summary>
		private void myInterviewController_SwitchToSplitMode(object sender, EventArgs e)
		{
			if (myTaxReturnDisplayMode == DisplayTaxReturnMode.InterviewMode)
			{
				SetUpInterviewFormsDisplayMode();
			}
		}

		/// <summary>
		/// Unlike CreatedView, this opens the community controller rather than starting it, again
		/// in a new workspace on the interview's live community panel.
		/// </summary>
		private void myInterviewController_OpenLiveCommunityWindow(object sender, EventArgs e)
		{
			myCommunityWorkspace = new PanelWorkspaceProxy(myInterviewController.LiveCommunityPanel);
			myCommunityController.Open(myCommunityWorkspace);
		}
		#endregion
	}
}
