using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Text;
using System.IO;
using System.Resources;
using System.Windows.Forms;

using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinEditors;

namespace TurboTax
{
  /// <summary>
  /// The main form for the TurboTax application.
  /// </summary>
  public partial class Main : Form
  {
    #region UI Setup

    /// <summary>
    /// Creates and lays out the form's controls and menus.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();

      Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance9 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance10 = new Infragistics.Win.Appearance();
      Infragistics.Win.Appearance appearance11 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Interview Mode", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
      Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo2 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Forms Mode", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
      Infragistics.Win.Appearance appearance12 = new Infragistics.Win.Appearance();
      Infragistics.Win.UltraWinToolTip.UltraToolTipInfo ultraToolTipInfo3 = new Infragistics.Win.UltraWinToolTip.UltraToolTipInfo("Interview with Form Mode", Infragistics.Win.ToolTipImage.Default, null, Infragistics.Win.DefaultableBoolean.Default);
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Main));
      this.statusStrip = new System.Windows.Forms.StatusStrip();
      this.statusPrompt = new System.Windows.Forms.ToolStripStatusLabel();
      this.statusProgress = new System.Windows.Forms.ToolStripProgressBar();
      this.headingPanel = new System.Windows.Forms.Panel();
      this.headerLayoutPanel = new System.Windows.Forms.Panel();
      this.productBanner = new ProductBanner();
      this.myRefundMonitorPanel = new System.Windows.Forms.Panel();
      this.buttonCalculator = new Infragistics.Win.Misc.UltraButton();
      this.buttonPrintCenter = new Infragistics.Win.Misc.UltraButton();
      this.buttonHelpCenter = new Infragistics.Win.Misc.UltraButton();
      this.viewControlsLayoutPanel = new System.Windows.Forms.FlowLayoutPanel();
      this.viewsLabel = new System.Windows.Forms.Label();
      this.interviewModeCheck = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.formsModeCheck = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.interviewFormsModeCheck = new Infragistics.Win.UltraWinEditors.UltraCheckEditor();
      this.dialogPanel = new System.Windows.Forms.Panel();
      this.mainContentContainer = new System.Windows.Forms.SplitContainer();
      this.formsListPanel = new System.Windows.Forms.Panel();
      this.trmViewPanel = new System.Windows.Forms.Panel();
      this.trmViewPanelHolder = new System.Windows.Forms.Panel();
      this.trmPanel = new System.Windows.Forms.Panel();
      this.liveCommunityHolder = new System.Windows.Forms.Panel();
      this.liveCommunityPanel = new System.Windows.Forms.Panel();
      this.toolTipManager = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
      this.mainLayoutTable = new System.Windows.Forms.TableLayoutPanel();
      this.menuStrip = new System.Windows.Forms.MenuStrip();
      this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.newTaxReturnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.openTaxReturnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
      this.fileSaveMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.fileSaveAsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.passwordMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.saveToPDFMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
      this.removeStateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
      this.transferTaxReturnToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.importMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.fromAccountingSoftwareToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.fromFinancialPartnerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.fromItsDeductibleOnlineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.fromTurboTaxEstimatedTaxesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.removeImportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
      this.printMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.printTestPageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.electronicFilingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.fileElectronicallyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.checkElectronicFilingStatusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.printElectronicFilingFormsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.printElectronicFilingPostmarkToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.showElectronicFilingStatusHistoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.showElectronicFilingCustomerServiceMessagesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.alternateElectronicFilingStatusToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.recentFilesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.editStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.undoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
      this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
      this.overrideToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.addSupportingDetailsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.markEstimatedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
      this.sortTableToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.deleteTableRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.insertTableRowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.viewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.easyStepViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.formsViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.splitViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
      this.jumpToInterviewTopicToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.interviewTopicsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
      this.smartWorksheetsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.statusBarToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.liveCommunityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.homeBaseViewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.homeBaseLiveCommunityToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.formsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.quickZoomToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.removeFormToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
      this.linkFieldToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.selectLineToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
      this.guideMeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
      this.findPreviousErrorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.findNextErrorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.addFormToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolsStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.myCTaxDataToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.finalReviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
      this.topicListToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
      this.calculatorToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
      this.taxSummaryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.taxHistoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
      this.orderSummaryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.onlineStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.oneclickUpdatesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.downloadStateToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.turboTaxWebSiteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
      this.updateHistoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.connectionPreferencesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.internetConnectionSetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.moreAboutThisScreenToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.irsPublicationsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.TaxTopicVideosToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
      this.TurboTaxTipsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.TroubleshootingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
      this.ServiceAndSupportToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.LiveTaxAdviceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.SendUsFeedbackToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
      this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.debugToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.releaseDebuggingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.showHiddenFormToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.formErrorsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
      this.legacyAppNotWorkingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.problemReporterToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.crashManagedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.crashManagedbackgroundToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.crashUnmanagedToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.crashUnmanagedpostMessageToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.upgradeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.installCaliforniaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.allowTaxDebugWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.showTaxDebugWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.copyLiveCommunityUrlToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.copyUrToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.copyTopicIDsToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.copyAllInfoToClipboardToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.useInternalFileDialogsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.statusStrip.SuspendLayout();
      this.headingPanel.SuspendLayout();
      this.headerLayoutPanel.SuspendLayout();
      this.viewControlsLayoutPanel.SuspendLayout();
      this.mainContentContainer.Panel1.SuspendLayout();
      this.mainContentContainer.Panel2.SuspendLayout();
      this.mainContentContainer.SuspendLayout();
      this.trmViewPanel.SuspendLayout();
      this.trmViewPanelHolder.SuspendLayout();
      this.trmPanel.SuspendLayout();
      this.liveCommunityHolder.SuspendLayout();
      this.mainLayoutTable.SuspendLayout();
      this.menuStrip.SuspendLayout();
      this.SuspendLayout();
      // 
      // statusStrip
      // 
      this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.statusPrompt,
            this.statusProgress});
      this.statusStrip.Location = new System.Drawing.Point(0, 724);
      this.statusStrip.Name = "statusStrip";
      this.statusStrip.Size = new System.Drawing.Size(1028, 22);
      this.statusStrip.TabIndex = 4;
      this.statusStrip.Text = "statusStrip1";
      // 
      // statusPrompt
      // 
      this.statusPrompt.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
      this.statusPrompt.Name = "statusPrompt";
      this.statusPrompt.Size = new System.Drawing.Size(55, 17);
      this.statusPrompt.Text = "Waiting...";
      this.statusPrompt.Visible = false;
      // 
      // statusProgress
      // 
      this.statusProgress.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
      this.statusProgress.Name = "statusProgress";
      this.statusProgress.Size = new System.Drawing.Size(300, 16);
      this.statusProgress.Visible = false;
      // 
      // headingPanel
      // 
      this.headingPanel.Controls.Add(this.headerLayoutPanel);
      this.headingPanel.Dock = System.Windows.Forms.DockStyle.Top;
      this.headingPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.headingPanel.Location = new System.Drawing.Point(0, 24);
      this.headingPanel.MinimumSize = new System.Drawing.Size(619, 0);
      this.headingPanel.Name = "headingPanel";
      this.headingPanel.Size = new System.Drawing.Size(1028, 65);
      this.headingPanel.TabIndex = 5;
      // 
      // headerLayoutPanel
      // 
      this.headerLayoutPanel.BackColor = System.Drawing.Color.Silver;
      this.headerLayoutPanel.BackgroundImage = global::TurboTax.Properties.Resources.toolbar_tile;
      this.headerLayoutPanel.Controls.Add(this.productBanner);
      this.headerLayoutPanel.Controls.Add(this.myRefundMonitorPanel);
      this.headerLayoutPanel.Controls.Add(this.buttonCalculator);
      this.headerLayoutPanel.Controls.Add(this.buttonPrintCenter);
      this.headerLayoutPanel.Controls.Add(this.buttonHelpCenter);
      this.headerLayoutPanel.Controls.Add(this.viewControlsLayoutPanel);
      this.headerLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.headerLayoutPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.8F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.headerLayoutPanel.Location = new System.Drawing.Point(0, 0);
      this.headerLayoutPanel.Name = "headerLayoutPanel";
      this.headerLayoutPanel.Size = new System.Drawing.Size(1028, 65);
      this.headerLayoutPanel.TabIndex = 0;
      // 
      // productBanner
      // 
      this.productBanner.BackColor = System.Drawing.Color.Transparent;
      this.productBanner.Location = new System.Drawing.Point(0, 0);
      this.productBanner.Margin = new System.Windows.Forms.Padding(4);
      this.productBanner.Name = "productBanner";
      this.productBanner.Size = new System.Drawing.Size(123, 65);
      this.productBanner.TabIndex = 0;
      this.productBanner.Visible = false;
      // 
      // myRefundMonitorPanel
      // 
      this.myRefundMonitorPanel.BackColor = System.Drawing.Color.Transparent;
      this.myRefundMonitorPanel.Location = new System.Drawing.Point(127, 6);
      this.myRefundMonitorPanel.Margin = new System.Windows.Forms.Padding(0, 8, 0, 0);
      this.myRefundMonitorPanel.MaximumSize = new System.Drawing.Size(344, 56);
      this.myRefundMonitorPanel.MinimumSize = new System.Drawing.Size(344, 56);
      this.myRefundMonitorPanel.Name = "myRefundMonitorPanel";
      this.myRefundMonitorPanel.Size = new System.Drawing.Size(344, 56);
      this.myRefundMonitorPanel.TabIndex = 1;
      // 
      // buttonCalculator
      // 
      appearance2.Cursor = System.Windows.Forms.Cursors.Hand;
      appearance2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(62)))), ((int)(((byte)(62)))));
      appearance2.Image = global::TurboTax.Properties.Resources.icn_tools_calculator_off;
      appearance2.ImageBackground = global::TurboTax.Properties.Resources.toolbar_tile;
      appearance2.ImageHAlign = Infragistics.Win.HAlign.Right;
      appearance2.ImageVAlign = Infragistics.Win.VAlign.Middle;
      appearance2.TextVAlignAsString = "Bottom";
      this.buttonCalculator.Appearance = appearance2;
      this.buttonCalculator.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
      this.buttonCalculator.Dock = System.Windows.Forms.DockStyle.Right;
      this.buttonCalculator.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      appearance3.BorderAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
      appearance3.Image = global::TurboTax.Properties.Resources.icn_tools_calculator_over;
      this.buttonCalculator.HotTrackAppearance = appearance3;
      this.buttonCalculator.ImageSize = new System.Drawing.Size(33, 33);
      this.buttonCalculator.Location = new System.Drawing.Point(498, 0);
      this.buttonCalculator.Margin = new System.Windows.Forms.Padding(0);
      this.buttonCalculator.Name = "buttonCalculator";
      this.buttonCalculator.Padding = new System.Drawing.Size(2, 8);
      appearance4.BorderAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
      appearance4.Image = global::TurboTax.Properties.Resources.icn_tools_calculator_click;
      this.buttonCalculator.PressedAppearance = appearance4;
      this.buttonCalculator.ShowFocusRect = false;
      this.buttonCalculator.ShowOutline = false;
      this.buttonCalculator.Size = new System.Drawing.Size(85, 65);
      this.buttonCalculator.TabIndex = 2;
      this.buttonCalculator.Text = "Calculator";
      this.buttonCalculator.UseAppStyling = false;
      this.buttonCalculator.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
      this.buttonCalculator.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
      this.buttonCalculator.Click += new System.EventHandler(this.buttonCalculator_Click);
      // 
      // buttonPrintCenter
      // 
      appearance5.Cursor = System.Windows.Forms.Cursors.Hand;
      appearance5.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(62)))), ((int)(((byte)(62)))));
      appearance5.Image = global::TurboTax.Properties.Resources.icn_tools_printcenter_off;
      appearance5.ImageBackground = global::TurboTax.Properties.Resources.toolbar_tile;
      appearance5.ImageHAlign = Infragistics.Win.HAlign.Right;
      appearance5.ImageVAlign = Infragistics.Win.VAlign.Middle;
      appearance5.TextVAlignAsString = "Bottom";
      this.buttonPrintCenter.Appearance = appearance5;
      this.buttonPrintCenter.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
      this.buttonPrintCenter.Dock = System.Windows.Forms.DockStyle.Right;
      this.buttonPrintCenter.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      appearance6.BorderAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
      appearance6.Image = global::TurboTax.Properties.Resources.icn_tools_printcenter_over;
      this.buttonPrintCenter.HotTrackAppearance = appearance6;
      this.buttonPrintCenter.ImageSize = new System.Drawing.Size(33, 33);
      this.buttonPrintCenter.Location = new System.Drawing.Point(583, 0);
      this.buttonPrintCenter.Margin = new System.Windows.Forms.Padding(0);
      this.buttonPrintCenter.Name = "buttonPrintCenter";
      this.buttonPrintCenter.Padding = new System.Drawing.Size(2, 8);
      appearance7.BorderAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
      appearance7.Image = global::TurboTax.Properties.Resources.icn_tools_printcenter_click;
      this.buttonPrintCenter.PressedAppearance = appearance7;
      this.buttonPrintCenter.ShowFocusRect = false;
      this.buttonPrintCenter.ShowOutline = false;
      this.buttonPrintCenter.Size = new System.Drawing.Size(85, 65);
      this.buttonPrintCenter.TabIndex = 3;
      this.buttonPrintCenter.Text = "Print Center";
      this.buttonPrintCenter.UseAppStyling = false;
      this.buttonPrintCenter.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
      this.buttonPrintCenter.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
      this.buttonPrintCenter.Click += new System.EventHandler(this.buttonPrintCenter_Click);
      // 
      // buttonHelpCenter
      // 
      appearance8.Cursor = System.Windows.Forms.Cursors.Hand;
      appearance8.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(62)))), ((int)(((byte)(62)))));
      appearance8.Image = global::TurboTax.Properties.Resources.icn_tools_helpcenter_off;
      appearance8.ImageBackground = global::TurboTax.Properties.Resources.toolbar_tile;
      appearance8.ImageHAlign = Infragistics.Win.HAlign.Right;
      appearance8.ImageVAlign = Infragistics.Win.VAlign.Middle;
      appearance8.TextVAlignAsString = "Bottom";
      this.buttonHelpCenter.Appearance = appearance8;
      this.buttonHelpCenter.ButtonStyle = Infragistics.Win.UIElementButtonStyle.FlatBorderless;
      this.buttonHelpCenter.Dock = System.Windows.Forms.DockStyle.Right;
      this.buttonHelpCenter.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      appearance9.BorderAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
      appearance9.Image = global::TurboTax.Properties.Resources.icn_tools_helpcenter_over;
      this.buttonHelpCenter.HotTrackAppearance = appearance9;
      this.buttonHelpCenter.ImageSize = new System.Drawing.Size(33, 33);
      this.buttonHelpCenter.Location = new System.Drawing.Point(668, 0);
      this.buttonHelpCenter.Margin = new System.Windows.Forms.Padding(0);
      this.buttonHelpCenter.Name = "buttonHelpCenter";
      this.buttonHelpCenter.Padding = new System.Drawing.Size(2, 8);
      appearance10.BorderAlpha = Infragistics.Win.Alpha.UseAlphaLevel;
      appearance10.Image = global::TurboTax.Properties.Resources.icn_tools_helpcenter_click;
      this.buttonHelpCenter.PressedAppearance = appearance10;
      this.buttonHelpCenter.ShowFocusRect = false;
      this.buttonHelpCenter.ShowOutline = false;
      this.buttonHelpCenter.Size = new System.Drawing.Size(85, 65);
      this.buttonHelpCenter.TabIndex = 4;
      this.buttonHelpCenter.Text = "Help Center";
      this.buttonHelpCenter.UseAppStyling = false;
      this.buttonHelpCenter.UseFlatMode = Infragistics.Win.DefaultableBoolean.True;
      this.buttonHelpCenter.UseOsThemes = Infragistics.Win.DefaultableBoolean.False;
      this.buttonHelpCenter.Click += new System.EventHandler(this.buttonHelpCenter_Click);
      // 
      // viewControlsLayoutPanel
      // 
      this.viewControlsLayoutPanel.BackColor = System.Drawing.Color.Transparent;
      this.viewControlsLayoutPanel.Controls.Add(this.viewsLabel);
      this.viewControlsLayoutPanel.Controls.Add(this.interviewModeCheck);
      this.viewControlsLayoutPanel.Controls.Add(this.formsModeCheck);
      this.viewControlsLayoutPanel.Controls.Add(this.interviewFormsModeCheck);
      this.viewControlsLayoutPanel.Dock = System.Windows.Forms.DockStyle.Right;
      this.viewControlsLayoutPanel.Location = new System.Drawing.Point(753, 0);
      this.viewControlsLayoutPanel.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
      this.viewControlsLayoutPanel.Name = "viewControlsLayoutPanel";
      this.viewControlsLayoutPanel.Size = new System.Drawing.Size(275, 65);
      this.viewControlsLayoutPanel.TabIndex = 5;
      this.viewControlsLayoutPanel.WrapContents = false;
      // 
      // viewsLabel
      // 
      this.viewsLabel.AutoSize = true;
      this.viewsLabel.Font = new System.Drawing.Font("Arial", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.viewsLabel.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(62)))), ((int)(((byte)(62)))), ((int)(((byte)(62)))));
      this.viewsLabel.Location = new System.Drawing.Point(10, 25);
      this.viewsLabel.Margin = new System.Windows.Forms.Padding(10, 25, 0, 0);
      this.viewsLabel.Name = "viewsLabel";
      this.viewsLabel.Size = new System.Drawing.Size(39, 14);
      this.viewsLabel.TabIndex = 0;
      this.viewsLabel.Text = "Views";
      // 
      // interviewModeCheck
      // 
      appearance11.Cursor = System.Windows.Forms.Cursors.Hand;
      this.interviewModeCheck.Appearance = appearance11;
      this.interviewModeCheck.Location = new System.Drawing.Point(52, 14);
      this.interviewModeCheck.Margin = new System.Windows.Forms.Padding(3, 14, 0, 0);
      this.interviewModeCheck.Name = "interviewModeCheck";
      this.interviewModeCheck.Size = new System.Drawing.Size(69, 37);
      this.interviewModeCheck.StyleSetName = "InterviewSelect";
      this.interviewModeCheck.TabIndex = 1;
      this.interviewModeCheck.Tag = "Interview";
      ultraToolTipInfo1.ToolTipText = "Interview Mode";
      this.toolTipManager.SetUltraToolTip(this.interviewModeCheck, ultraToolTipInfo1);
      this.interviewModeCheck.AfterCheckStateChanged += new Infragistics.Win.CheckEditor.AfterCheckStateChangedHandler(this.interviewModeCheck_AfterCheckStateChanged);
      this.interviewModeCheck.MouseClick += new System.Windows.Forms.MouseEventHandler(this.interviewModeCheck_MouseClick);
      // 
      // formsModeCheck
      // 
      appearance1.Cursor = System.Windows.Forms.Cursors.Hand;
      this.formsModeCheck.Appearance = appearance1;
      this.formsModeCheck.Location = new System.Drawing.Point(121, 14);
      this.formsModeCheck.Margin = new System.Windows.Forms.Padding(0, 14, 0, 3);
      this.formsModeCheck.Name = "formsModeCheck";
      this.formsModeCheck.Size = new System.Drawing.Size(69, 37);
      this.formsModeCheck.StyleSetName = "FormsSelect";
      this.formsModeCheck.TabIndex = 2;
      this.formsModeCheck.Tag = "Forms";
      ultraToolTipInfo2.ToolTipText = "Forms Mode";
      this.toolTipManager.SetUltraToolTip(this.formsModeCheck, ultraToolTipInfo2);
      this.formsModeCheck.AfterCheckStateChanged += new Infragistics.Win.CheckEditor.AfterCheckStateChangedHandler(this.formsModeCheck_AfterCheckStateChanged);
      this.formsModeCheck.MouseClick += new System.Windows.Forms.MouseEventHandler(this.formsModeCheck_MouseClick);
      // 
      // interviewFormsModeCheck
      // 
      appearance12.Cursor = System.Windows.Forms.Cursors.Hand;
      this.interviewFormsModeCheck.Appearance = appearance12;
      this.interviewFormsModeCheck.Location = new System.Drawing.Point(190, 14);
      this.interviewFormsModeCheck.Margin = new System.Windows.Forms.Padding(0, 14, 0, 3);
      this.interviewFormsModeCheck.Name = "interviewFormsModeCheck";
      this.interviewFormsModeCheck.Size = new System.Drawing.Size(72, 37);
      this.interviewFormsModeCheck.StyleSetName = "InterviewFormsSelect";
      this.interviewFormsModeCheck.TabIndex = 3;
      this.interviewFormsModeCheck.Tag = "Split";
      ultraToolTipInfo3.ToolTipText = "Interview with Form Mode";
      this.toolTipManager.SetUltraToolTip(this.interviewFormsModeCheck, ultraToolTipInfo3);
      this.interviewFormsModeCheck.AfterCheckStateChanged += new Infragistics.Win.CheckEditor.AfterCheckStateChangedHandler(this.interviewFormsModeCheck_AfterCheckStateChanged);
      this.interviewFormsModeCheck.MouseClick += new System.Windows.Forms.MouseEventHandler(this.interviewFormsModeCheck_MouseClick);
      // 
      // dialogPanel
      // 
      this.dialogPanel.Location = new System.Drawing.Point(0, 3);
      this.dialogPanel.Margin = new System.Windows.Forms.Padding(0);
      this.dialogPanel.Name = "dialogPanel";
      this.dialogPanel.Size = new System.Drawing.Size(369, 75);
      this.dialogPanel.TabIndex = 7;
      // 
      // mainContentContainer
      // 
      this.mainContentContainer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(176)))), ((int)(((byte)(176)))), ((int)(((byte)(176)))));
      this.mainContentContainer.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mainContentContainer.Location = new System.Drawing.Point(0, 0);
      this.mainContentContainer.Margin = new System.Windows.Forms.Padding(0);
      this.mainContentContainer.Name = "mainContentContainer";
      // 
      // mainContentContainer.Panel1
      // 
      this.mainContentContainer.Panel1.BackColor = System.Drawing.Color.White;
      this.mainContentContainer.Panel1.Controls.Add(this.formsListPanel);
      // 
      // mainContentContainer.Panel2
      // 
      this.mainContentContainer.Panel2.BackColor = System.Drawing.Color.White;
      this.mainContentContainer.Panel2.Controls.Add(this.trmViewPanel);
      this.mainContentContainer.Panel2.Controls.Add(this.dialogPanel);
      this.mainContentContainer.Size = new System.Drawing.Size(1028, 635);
      this.mainContentContainer.SplitterDistance = 360;
      this.mainContentContainer.TabIndex = 10;
      // 
      // formsListPanel
      // 
      this.formsListPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.formsListPanel.Location = new System.Drawing.Point(0, 0);
      this.formsListPanel.Name = "formsListPanel";
      this.formsListPanel.Size = new System.Drawing.Size(360, 635);
      this.formsListPanel.TabIndex = 0;
      // 
      // trmViewPanel
      // 
      this.trmViewPanel.AutoScroll = true;
      this.trmViewPanel.AutoScrollMinSize = new System.Drawing.Size(890, 640);
      this.trmViewPanel.BackColor = System.Drawing.Color.White;
      this.trmViewPanel.Controls.Add(this.trmViewPanelHolder);
      this.trmViewPanel.Location = new System.Drawing.Point(14, 94);
      this.trmViewPanel.Margin = new System.Windows.Forms.Padding(0);
      this.trmViewPanel.Name = "trmViewPanel";
      this.trmViewPanel.Size = new System.Drawing.Size(752, 666);
      this.trmViewPanel.TabIndex = 12;
      // 
      // trmViewPanelHolder
      // 
      this.trmViewPanelHolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
      this.trmViewPanelHolder.AutoSize = true;
      this.trmViewPanelHolder.BackColor = System.Drawing.Color.White;
      this.trmViewPanelHolder.Controls.Add(this.trmPanel);
      this.trmViewPanelHolder.Location = new System.Drawing.Point(0, 0);
      this.trmViewPanelHolder.Margin = new System.Windows.Forms.Padding(0);
      this.trmViewPanelHolder.MaximumSize = new System.Drawing.Size(975, 10000);
      this.trmViewPanelHolder.MinimumSize = new System.Drawing.Size(975, 650);
      this.trmViewPanelHolder.Name = "trmViewPanelHolder";
      this.trmViewPanelHolder.Size = new System.Drawing.Size(975, 650);
      this.trmViewPanelHolder.TabIndex = 11;
      // 
      // trmPanel
      // 
      this.trmPanel.BackColor = System.Drawing.Color.White;
      this.trmPanel.Controls.Add(this.liveCommunityHolder);
      this.trmPanel.Dock = System.Windows.Forms.DockStyle.Fill;
      this.trmPanel.Location = new System.Drawing.Point(0, 0);
      this.trmPanel.Margin = new System.Windows.Forms.Padding(0);
      this.trmPanel.Name = "trmPanel";
      this.trmPanel.Size = new System.Drawing.Size(975, 650);
      this.trmPanel.TabIndex = 0;
      this.trmPanel.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.trmPanel_ControlAdded);
      // 
      // liveCommunityHolder
      // 
      this.liveCommunityHolder.BackColor = System.Drawing.Color.White;
      this.liveCommunityHolder.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
      this.liveCommunityHolder.Controls.Add(this.liveCommunityPanel);
      this.liveCommunityHolder.Dock = System.Windows.Forms.DockStyle.Right;
      this.liveCommunityHolder.Location = new System.Drawing.Point(665, 0);
      this.liveCommunityHolder.Margin = new System.Windows.Forms.Padding(40, 0, 0, 0);
      this.liveCommunityHolder.MaximumSize = new System.Drawing.Size(310, 640);
      this.liveCommunityHolder.MinimumSize = new System.Drawing.Size(310, 640);
      this.liveCommunityHolder.Name = "liveCommunityHolder";
      this.liveCommunityHolder.Size = new System.Drawing.Size(310, 640);
      this.liveCommunityHolder.TabIndex = 2;
      // 
      // liveCommunityPanel
      // 
      this.liveCommunityPanel.BackColor = System.Drawing.Color.White;
      this.liveCommunityPanel.Location = new System.Drawing.Point(35, 20);
      this.liveCommunityPanel.Margin = new System.Windows.Forms.Padding(0);
      this.liveCommunityPanel.MaximumSize = new System.Drawing.Size(272, 610);
      this.liveCommunityPanel.MinimumSize = new System.Drawing.Size(272, 610);
      this.liveCommunityPanel.Name = "liveCommunityPanel";
      this.liveCommunityPanel.Size = new System.Drawing.Size(272, 610);
      this.liveCommunityPanel.TabIndex = 0;
      // 
      // toolTipManager
      // 
      this.toolTipManager.ContainingControl = this;
      this.toolTipManager.DisplayStyle = Infragistics.Win.ToolTipDisplayStyle.Default;
      // 
      // mainLayoutTable
      // 
      this.mainLayoutTable.ColumnCount = 1;
      this.mainLayoutTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.mainLayoutTable.Controls.Add(this.mainContentContainer, 0, 0);
      this.mainLayoutTable.Dock = System.Windows.Forms.DockStyle.Fill;
      this.mainLayoutTable.Location = new System.Drawing.Point(0, 89);
      this.mainLayoutTable.Name = "mainLayoutTable";
      this.mainLayoutTable.RowCount = 1;
      this.mainLayoutTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
      this.mainLayoutTable.Size = new System.Drawing.Size(1028, 635);
      this.mainLayoutTable.TabIndex = 9;
      // 
      // menuStrip
      // 
      this.menuStrip.BackgroundImage = global::TurboTax.Properties.Resources.ToolbarBackground;
      this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editStripMenuItem,
            this.viewToolStripMenuItem,
            this.homeBaseViewToolStripMenuItem,
            this.formsToolStripMenuItem,
            this.toolsStripMenuItem,
            this.onlineStripMenuItem,
            this.helpToolStripMenuItem,
            this.debugToolStripMenuItem});
      this.menuStrip.Location = new System.Drawing.Point(0, 0);
      this.menuStrip.Name = "menuStrip";
      this.menuStrip.Size = new System.Drawing.Size(1028, 24);
      this.menuStrip.TabIndex = 3;
      this.menuStrip.Text = "menuStrip1";
      // 
      // fileToolStripMenuItem
      // 
      this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newTaxReturnToolStripMenuItem,
            this.openTaxReturnToolStripMenuItem,
            this.toolStripSeparator3,
            this.fileSaveMenuItem,
            this.fileSaveAsMenuItem,
            this.passwordMenuItem,
            this.saveToPDFMenuItem,
            this.toolStripSeparator4,
            this.removeStateToolStripMenuItem,
            this.toolStripSeparator12,
            this.transferTaxReturnToolStripMenuItem,
            this.importMenuItem,
            this.removeImportToolStripMenuItem,
            this.toolStripSeparator5,
            this.printMenuItem,
            this.printTestPageToolStripMenuItem,
            this.electronicFilingToolStripMenuItem,
            this.toolStripSeparator1,
            this.recentFilesToolStripMenuItem,
            this.toolStripSeparator2,
            this.exitToolStripMenuItem});
      this.fileToolStripMenuItem.MergeIndex = 2;
      this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
      this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
      this.fileToolStripMenuItem.Text = "&File";
      this.fileToolStripMenuItem.DropDownOpening += new System.EventHandler(this.menuOpening);
      // 
      // newTaxReturnToolStripMenuItem
      // 
      this.newTaxReturnToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("newTaxReturnToolStripMenuItem.Image")));
      this.newTaxReturnToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
      this.newTaxReturnToolStripMenuItem.Name = "newTaxReturnToolStripMenuItem";
      this.newTaxReturnToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
      this.newTaxReturnToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
      this.newTaxReturnToolStripMenuItem.Text = "&New Tax Return";
      this.newTaxReturnToolStripMenuItem.Click += new System.EventHandler(this.newTaxReturnToolStripMenuItem_Click);
      // 
      // openTaxReturnToolStripMenuItem
      // 
      this.openTaxReturnToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("openTaxReturnToolStripMenuItem.Image")));
      this.openTaxReturnToolStripMenuItem.Name = "openTaxReturnToolStripMenuItem";
      this.openTaxReturnToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
      this.openTaxReturnToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
      this.openTaxReturnToolStripMenuItem.Text = "&Open Tax Return";
      this.openTaxReturnToolStripMenuItem.Click += new System.EventHandler(this.openTaxReturnToolStripMenuItem_Click);
      // 
      // toolStripSeparator3
      // 
      this.toolStripSeparator3.Name = "toolStripSeparator3";
      this.toolStripSeparator3.Size = new System.Drawing.Size(209, 6);
      this.toolStripSeparator3.Tag = "file";
      // 
      // fileSaveMenuItem
      // 
      this.fileSaveMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("fileSaveMenuItem.Image")));
      this.fileSaveMenuItem.Name = "fileSaveMenuItem";
      this.fileSaveMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
      this.fileSaveMenuItem.Size = new System.Drawing.Size(212, 22);
      this.fileSaveMenuItem.Tag = "fileSave";
      this.fileSaveMenuItem.Text = "&Save";
      this.fileSaveMenuItem.Click += new System.EventHandler(this.fileSaveMenuItem_Click);
      // 
      // fileSaveAsMenuItem
      // 
      this.fileSaveAsMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("fileSaveAsMenuItem.Image")));
      this.fileSaveAsMenuItem.Name = "fileSaveAsMenuItem";
      this.fileSaveAsMenuItem.Size = new System.Drawing.Size(212, 22);
      this.fileSaveAsMenuItem.Tag = "file";
      this.fileSaveAsMenuItem.Text = "Save &As...";
      this.fileSaveAsMenuItem.Click += new System.EventHandler(this.fileSaveAsMenuItem_Click);
      // 
      // passwordMenuItem
      // 
      this.passwordMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("passwordMenuItem.Image")));
      this.passwordMenuItem.Name = "passwordMenuItem";
      this.passwordMenuItem.Size = new System.Drawing.Size(212, 22);
      this.passwordMenuItem.Tag = "file";
      this.passwordMenuItem.Text = "Pass&word...";
      this.passwordMenuItem.Visible = false;
      this.passwordMenuItem.Click += new System.EventHandler(this.passwordMenuItem_Click);
      // 
      // saveToPDFMenuItem
      // 
      this.saveToPDFMenuItem.Name = "saveToPDFMenuItem";
      this.saveToPDFMenuItem.Size = new System.Drawing.Size(212, 22);
      this.saveToPDFMenuItem.Tag = "file";
      this.saveToPDFMenuItem.Text = "Save To P&DF...";
      this.saveToPDFMenuItem.Click += new System.EventHandler(this.saveToPDFMenuItem_Click);
      // 
      // toolStripSeparator4
      // 
      this.toolStripSeparator4.Name = "toolStripSeparator4";
      this.toolStripSeparator4.Size = new System.Drawing.Size(209, 6);
      this.toolStripSeparator4.Tag = "file";
      // 
      // removeStateToolStripMenuItem
      // 
      this.removeStateToolStripMenuItem.Enabled = false;
      this.removeStateToolStripMenuItem.Name = "removeStateToolStripMenuItem";
      this.removeStateToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
      this.removeStateToolStripMenuItem.Tag = "removeState";
      this.removeStateToolStripMenuItem.Text = "Remo&ve State/City Return";
      this.removeStateToolStripMenuItem.Click += new System.EventHandler(this.removeStateCityFormSet);
      // 
      // toolStripSeparator12
      // 
      this.toolStripSeparator12.Name = "toolStripSeparator12";
      this.toolStripSeparator12.Size = new System.Drawing.Size(209, 6);
      this.toolStripSeparator12.Tag = "file";
      // 
      // transferTaxReturnToolStripMenuItem
      // 
      this.transferTaxReturnToolStripMenuItem.Name = "transferTaxReturnToolStripMenuItem";
      this.transferTaxReturnToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
      this.transferTaxReturnToolStripMenuItem.Tag = "transfer";
      this.transferTaxReturnToolStripMenuItem.Text = "&Transfer 2007 Tax File";
      this.transferTaxReturnToolStripMenuItem.Click += new System.EventHandler(this.transferTaxReturnToolStripMenuItem_Click);
      // 
      // importMenuItem
      // 
      this.importMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fromAccountingSoftwareToolStripMenuItem,
            this.fromFinancialPartnerToolStripMenuItem,
            this.fromItsDeductibleOnlineToolStripMenuItem,
            this.fromTurboTaxEstimatedTaxesToolStripMenuItem});
      this.importMenuItem.Name = "importMenuItem";
      this.importMenuItem.Size = new System.Drawing.Size(212, 22);
      this.importMenuItem.Tag = "import";
      this.importMenuItem.Text = "&Import";
      this.importMenuItem.Click += new System.EventHandler(this.importMenuItem_Click);
      // 
      // fromAccountingSoftwareToolStripMenuItem
      // 
      this.fromAccountingSoftwareToolStripMenuItem.Name = "fromAccountingSoftwareToolStripMenuItem";
      this.fromAccountingSoftwareToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
      this.fromAccountingSoftwareToolStripMenuItem.Text = "From &Accounting Software";
      this.fromAccountingSoftwareToolStripMenuItem.Click += new System.EventHandler(this.fromAccountingSoftwareToolStripMenuItem_Click);
      // 
      // fromFinancialPartnerToolStripMenuItem
      // 
      this.fromFinancialPartnerToolStripMenuItem.Name = "fromFinancialPartnerToolStripMenuItem";
      this.fromFinancialPartnerToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
      this.fromFinancialPartnerToolStripMenuItem.Text = "From &Financial Partner";
      this.fromFinancialPartnerToolStripMenuItem.Click += new System.EventHandler(this.fromFinancialPartnerToolStripMenuItem_Click);
      // 
      // fromItsDeductibleOnlineToolStripMenuItem
      // 
      this.fromItsDeductibleOnlineToolStripMenuItem.Name = "fromItsDeductibleOnlineToolStripMenuItem";
      this.fromItsDeductibleOnlineToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
      this.fromItsDeductibleOnlineToolStripMenuItem.Text = "From &ItsDeductible Online";
      this.fromItsDeductibleOnlineToolStripMenuItem.Click += new System.EventHandler(this.fromItsDeductibleOnlineToolStripMenuItem_Click);
      // 
      // fromTurboTaxEstimatedTaxesToolStripMenuItem
      // 
      this.fromTurboTaxEstimatedTaxesToolStripMenuItem.Name = "fromTurboTaxEstimatedTaxesToolStripMenuItem";
      this.fromTurboTaxEstimatedTaxesToolStripMenuItem.Size = new System.Drawing.Size(240, 22);
      this.fromTurboTaxEstimatedTaxesToolStripMenuItem.Text = "From &TurboTax Estimated Taxes";
      this.fromTurboTaxEstimatedTaxesToolStripMenuItem.Click += new System.EventHandler(this.fromTurboTaxEstimatedTaxesToolStripMenuItem_Click);
      // 
      // removeImportToolStripMenuItem
      // 
      this.removeImportToolStripMenuItem.Name = "removeImportToolStripMenuItem";
      this.removeImportToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
      this.removeImportToolStripMenuItem.Tag = "file";
      this.removeImportToolStripMenuItem.Text = "Re&move Imported Data";
      this.removeImportToolStripMenuItem.Click += new System.EventHandler(this.removeImportData_Click);
      // 
      // toolStripSeparator5
      // 
      this.toolStripSeparator5.Name = "toolStripSeparator5";
      this.toolStripSeparator5.Size = new System.Drawing.Size(209, 6);
      this.toolStripSeparator5.Tag = "file";
      // 
      // printMenuItem
      // 
      this.printMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("printMenuItem.Image")));
      this.printMenuItem.Name = "printMenuItem";
      this.printMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
      this.printMenuItem.Size = new System.Drawing.Size(212, 22);
      this.printMenuItem.Tag = "file";
      this.printMenuItem.Text = "&Print";
      this.printMenuItem.Click += new System.EventHandler(this.filePrintTaxReturn_Click);
      // 
      // printTestPageToolStripMenuItem
      // 
      this.printTestPageToolStripMenuItem.Name = "printTestPageToolStripMenuItem";
      this.printTestPageToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
      this.printTestPageToolStripMenuItem.Tag = "file";
      this.printTestPageToolStripMenuItem.Text = "Print Test Page";
      this.printTestPageToolStripMenuItem.Click += new System.EventHandler(this.filePrintTestPage_Click);
      // 
      // electronicFilingToolStripMenuItem
      // 
      this.electronicFilingToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileElectronicallyToolStripMenuItem,
            this.checkElectronicFilingStatusToolStripMenuItem,
            this.printElectronicFilingFormsToolStripMenuItem,
            this.printElectronicFilingPostmarkToolStripMenuItem,
            this.showElectronicFilingStatusHistoryToolStripMenuItem,
            this.showElectronicFilingCustomerServiceMessagesToolStripMenuItem,
            this.alternateElectronicFilingStatusToolStripMenuItem});
      this.electronicFilingToolStripMenuItem.Name = "electronicFilingToolStripMenuItem";
      this.electronicFilingToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
      this.electronicFilingToolStripMenuItem.Tag = "file";
      this.electronicFilingToolStripMenuItem.Text = "&Electronic Filing";
      this.electronicFilingToolStripMenuItem.DropDownOpening += new System.EventHandler(this.electronicFilingMenu_DropDownOpening);
      // 
      // fileElectronicallyToolStripMenuItem
      // 
      this.fileElectronicallyToolStripMenuItem.Name = "fileElectronicallyToolStripMenuItem";
      this.fileElectronicallyToolStripMenuItem.Size = new System.Drawing.Size(324, 22);
      this.fileElectronicallyToolStripMenuItem.Tag = "efCmdFile";
      this.fileElectronicallyToolStripMenuItem.Text = "&File Electronically";
      this.fileElectronicallyToolStripMenuItem.Click += new System.EventHandler(this.fileElectronicallyToolStripMenuItem_Click);
      // 
      // checkElectronicFilingStatusToolStripMenuItem
      // 
      this.checkElectronicFilingStatusToolStripMenuItem.Name = "checkElectronicFilingStatusToolStripMenuItem";
      this.checkElectronicFilingStatusToolStripMenuItem.Size = new System.Drawing.Size(324, 22);
      this.checkElectronicFilingStatusToolStripMenuItem.Tag = "efCmdCheckStatus";
      this.checkElectronicFilingStatusToolStripMenuItem.Text = "&Check Electronic Filing Status";
      this.checkElectronicFilingStatusToolStripMenuItem.Click += new System.EventHandler(this.checkElectronicFilingStatusToolStripMenuItem_Click);
      // 
      // printElectronicFilingFormsToolStripMenuItem
      // 
      this.printElectronicFilingFormsToolStripMenuItem.Name = "printElectronicFilingFormsToolStripMenuItem";
      this.printElectronicFilingFormsToolStripMenuItem.Size = new System.Drawing.Size(324, 22);
      this.printElectronicFilingFormsToolStripMenuItem.Tag = "efCmdPrintForms";
      this.printElectronicFilingFormsToolStripMenuItem.Text = "&Print Electronic Filing Forms";
      this.printElectronicFilingFormsToolStripMenuItem.Click += new System.EventHandler(this.printElectronicFilingFormsToolStripMenuItem_Click);
      // 
      // printElectronicFilingPostmarkToolStripMenuItem
      // 
      this.printElectronicFilingPostmarkToolStripMenuItem.Name = "printElectronicFilingPostmarkToolStripMenuItem";
      this.printElectronicFilingPostmarkToolStripMenuItem.Size = new System.Drawing.Size(324, 22);
      this.printElectronicFilingPostmarkToolStripMenuItem.Tag = "efCmdPrintPostmark";
      this.printElectronicFilingPostmarkToolStripMenuItem.Text = "Print Electronic Filing Post&mark";
      this.printElectronicFilingPostmarkToolStripMenuItem.Click += new System.EventHandler(this.printElectronicFilingPostmarkToolStripMenuItem_Click);
      // 
      // showElectronicFilingStatusHistoryToolStripMenuItem
      // 
      this.showElectronicFilingStatusHistoryToolStripMenuItem.Name = "showElectronicFilingStatusHistoryToolStripMenuItem";
      this.showElectronicFilingStatusHistoryToolStripMenuItem.Size = new System.Drawing.Size(324, 22);
      this.showElectronicFilingStatusHistoryToolStripMenuItem.Tag = "efCmdShowStatusHistory";
      this.showElectronicFilingStatusHistoryToolStripMenuItem.Text = "&Show Electronic Filing Status History";
      this.showElectronicFilingStatusHistoryToolStripMenuItem.Click += new System.EventHandler(this.showElectronicFilingStatusHistoryToolStripMenuItem_Click);
      // 
      // showElectronicFilingCustomerServiceMessagesToolStripMenuItem
      // 
      this.showElectronicFilingCustomerServiceMessagesToolStripMenuItem.Name = "showElectronicFilingCustomerServiceMessagesToolStripMenuItem";
      this.showElectronicFilingCustomerServiceMessagesToolStripMenuItem.Size = new System.Drawing.Size(324, 22);
      this.showElectronicFilingCustomerServiceMessagesToolStripMenuItem.Tag = "efCmdServiceMessage";
      this.showElectronicFilingCustomerServiceMessagesToolStripMenuItem.Text = "Show Electronic Filing Customer Service &Messages";
      this.showElectronicFilingCustomerServiceMessagesToolStripMenuItem.Click += new System.EventHandler(this.showElectronicFilingCustomerServiceMessagesToolStripMenuItem_Click);
      // 
      // alternateElectronicFilingStatusToolStripMenuItem
      // 
      this.alternateElectronicFilingStatusToolStripMenuItem.Name = "alternateElectronicFilingStatusToolStripMenuItem";
      this.alternateElectronicFilingStatusToolStripMenuItem.Size = new System.Drawing.Size(324, 22);
      this.alternateElectronicFilingStatusToolStripMenuItem.Tag = "efCmdAlternativeStatus";
      this.alternateElectronicFilingStatusToolStripMenuItem.Text = "&Alternate Electronic Filing Status";
      this.alternateElectronicFilingStatusToolStripMenuItem.Click += new System.EventHandler(this.alternateElectronicFilingStatusToolStripMenuItem_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(209, 6);
      this.toolStripSeparator1.Tag = "noFile";
      // 
      // recentFilesToolStripMenuItem
      // 
      this.recentFilesToolStripMenuItem.Enabled = false;
      this.recentFilesToolStripMenuItem.MergeIndex = 1;
      this.recentFilesToolStripMenuItem.Name = "recentFilesToolStripMenuItem";
      this.recentFilesToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
      this.recentFilesToolStripMenuItem.Tag = "recentFiles";
      this.recentFilesToolStripMenuItem.Text = "Recent File(s)";
      this.recentFilesToolStripMenuItem.Visible = false;
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.MergeIndex = 3;
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new System.Drawing.Size(209, 6);
      // 
      // exitToolStripMenuItem
      // 
      this.exitToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("exitToolStripMenuItem.Image")));
      this.exitToolStripMenuItem.MergeIndex = 2;
      this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
      this.exitToolStripMenuItem.Size = new System.Drawing.Size(212, 22);
      this.exitToolStripMenuItem.Tag = "appExit";
      this.exitToolStripMenuItem.Text = "E&xit";
      this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
      // 
      // editStripMenuItem
      // 
      this.editStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.undoToolStripMenuItem,
            this.toolStripSeparator6,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.toolStripSeparator7,
            this.overrideToolStripMenuItem,
            this.addSupportingDetailsToolStripMenuItem,
            this.markEstimatedToolStripMenuItem,
            this.toolStripSeparator23,
            this.sortTableToolStripMenuItem,
            this.deleteTableRowToolStripMenuItem,
            this.insertTableRowToolStripMenuItem});
      this.editStripMenuItem.Name = "editStripMenuItem";
      this.editStripMenuItem.Size = new System.Drawing.Size(37, 20);
      this.editStripMenuItem.Tag = "file";
      this.editStripMenuItem.Text = "&Edit";
      this.editStripMenuItem.DropDownOpening += new System.EventHandler(this.menuOpening);
      // 
      // undoToolStripMenuItem
      // 
      this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
      this.undoToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Z)));
      this.undoToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
      this.undoToolStripMenuItem.Tag = "editUndo";
      this.undoToolStripMenuItem.Text = "&Undo";
      this.undoToolStripMenuItem.Click += new System.EventHandler(this.undoToolStripMenuItem_Click);
      // 
      // toolStripSeparator6
      // 
      this.toolStripSeparator6.Name = "toolStripSeparator6";
      this.toolStripSeparator6.Size = new System.Drawing.Size(227, 6);
      // 
      // cutToolStripMenuItem
      // 
      this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
      this.cutToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
      this.cutToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
      this.cutToolStripMenuItem.Tag = "editCut";
      this.cutToolStripMenuItem.Text = "Cu&t";
      this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
      // 
      // copyToolStripMenuItem
      // 
      this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
      this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
      this.copyToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
      this.copyToolStripMenuItem.Tag = "editCopy";
      this.copyToolStripMenuItem.Text = "&Copy";
      this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
      // 
      // pasteToolStripMenuItem
      // 
      this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
      this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
      this.pasteToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
      this.pasteToolStripMenuItem.Tag = "editPaste";
      this.pasteToolStripMenuItem.Text = "&Paste";
      this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
      // 
      // toolStripSeparator7
      // 
      this.toolStripSeparator7.Name = "toolStripSeparator7";
      this.toolStripSeparator7.Size = new System.Drawing.Size(227, 6);
      // 
      // overrideToolStripMenuItem
      // 
      this.overrideToolStripMenuItem.Name = "overrideToolStripMenuItem";
      this.overrideToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D)));
      this.overrideToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
      this.overrideToolStripMenuItem.Tag = "editOverride";
      this.overrideToolStripMenuItem.Text = "&Override";
      this.overrideToolStripMenuItem.Click += new System.EventHandler(this.overrideToolStripMenuItem_Click);
      // 
      // addSupportingDetailsToolStripMenuItem
      // 
      this.addSupportingDetailsToolStripMenuItem.Name = "addSupportingDetailsToolStripMenuItem";
      this.addSupportingDetailsToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.I)));
      this.addSupportingDetailsToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
      this.addSupportingDetailsToolStripMenuItem.Tag = "editItemize";
      this.addSupportingDetailsToolStripMenuItem.Text = "Add Support&ing Details";
      this.addSupportingDetailsToolStripMenuItem.Click += new System.EventHandler(this.addSupportingDetailsToolStripMenuItem_Click);
      // 
      // markEstimatedToolStripMenuItem
      // 
      this.markEstimatedToolStripMenuItem.Name = "markEstimatedToolStripMenuItem";
      this.markEstimatedToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F8;
      this.markEstimatedToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
      this.markEstimatedToolStripMenuItem.Tag = "editEstimate";
      this.markEstimatedToolStripMenuItem.Text = "Mark &Estimated";
      this.markEstimatedToolStripMenuItem.Click += new System.EventHandler(this.markEstimateToolStripMenuItem_Click);
      // 
      // toolStripSeparator23
      // 
      this.toolStripSeparator23.Name = "toolStripSeparator23";
      this.toolStripSeparator23.Size = new System.Drawing.Size(227, 6);
      // 
      // sortTableToolStripMenuItem
      // 
      this.sortTableToolStripMenuItem.Name = "sortTableToolStripMenuItem";
      this.sortTableToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
      this.sortTableToolStripMenuItem.Tag = "editSortTable";
      this.sortTableToolStripMenuItem.Text = "Sort Table";
      this.sortTableToolStripMenuItem.Click += new System.EventHandler(this.sortTableToolStripMenuItem_Click);
      // 
      // deleteTableRowToolStripMenuItem
      // 
      this.deleteTableRowToolStripMenuItem.Name = "deleteTableRowToolStripMenuItem";
      this.deleteTableRowToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
      this.deleteTableRowToolStripMenuItem.Tag = "editDeleteTableRow";
      this.deleteTableRowToolStripMenuItem.Text = "Delete Table Row";
      this.deleteTableRowToolStripMenuItem.Click += new System.EventHandler(this.deleteTableRowToolStripMenuItem_Click);
      // 
      // insertTableRowToolStripMenuItem
      // 
      this.insertTableRowToolStripMenuItem.Name = "insertTableRowToolStripMenuItem";
      this.insertTableRowToolStripMenuItem.Size = new System.Drawing.Size(230, 22);
      this.insertTableRowToolStripMenuItem.Tag = "editInsertTableRow";
      this.insertTableRowToolStripMenuItem.Text = "Insert Table Row";
      this.insertTableRowToolStripMenuItem.Click += new System.EventHandler(this.insertTableRowToolStripMenuItem_Click);
      // 
      // viewToolStripMenuItem
      // 
      this.viewToolStripMenuItem.Checked = true;
      this.viewToolStripMenuItem.CheckOnClick = true;
      this.viewToolStripMenuItem.CheckState = System.Windows.Forms.CheckState.Checked;
      this.viewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.easyStepViewToolStripMenuItem,
            this.formsViewToolStripMenuItem,
            this.splitViewToolStripMenuItem,
            this.toolStripSeparator21,
            this.jumpToInterviewTopicToolStripMenuItem,
            this.toolStripSeparator15,
            this.smartWorksheetsToolStripMenuItem,
            this.statusBarToolStripMenuItem,
            this.liveCommunityToolStripMenuItem});
      this.viewToolStripMenuItem.Name = "viewToolStripMenuItem";
      this.viewToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
      this.viewToolStripMenuItem.Tag = "file";
      this.viewToolStripMenuItem.Text = "&View";
      this.viewToolStripMenuItem.DropDownOpening += new System.EventHandler(this.viewMenuOpening);
      // 
      // easyStepViewToolStripMenuItem
      // 
      this.easyStepViewToolStripMenuItem.Name = "easyStepViewToolStripMenuItem";
      this.easyStepViewToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D1)));
      this.easyStepViewToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
      this.easyStepViewToolStripMenuItem.Tag = "viewEasyStep";
      this.easyStepViewToolStripMenuItem.Text = "&Step-by-Step";
      this.easyStepViewToolStripMenuItem.Click += new System.EventHandler(this.viewChangeToolStripMenuItem_Click);
      // 
      // formsViewToolStripMenuItem
      // 
      this.formsViewToolStripMenuItem.Name = "formsViewToolStripMenuItem";
      this.formsViewToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D2)));
      this.formsViewToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
      this.formsViewToolStripMenuItem.Tag = "viewForms";
      this.formsViewToolStripMenuItem.Text = "&Forms";
      this.formsViewToolStripMenuItem.Click += new System.EventHandler(this.viewChangeToolStripMenuItem_Click);
      // 
      // splitViewToolStripMenuItem
      // 
      this.splitViewToolStripMenuItem.Name = "splitViewToolStripMenuItem";
      this.splitViewToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.D3)));
      this.splitViewToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
      this.splitViewToolStripMenuItem.Tag = "viewSplit";
      this.splitViewToolStripMenuItem.Text = "S&plit View";
      this.splitViewToolStripMenuItem.Click += new System.EventHandler(this.viewChangeToolStripMenuItem_Click);
      // 
      // toolStripSeparator21
      // 
      this.toolStripSeparator21.Name = "toolStripSeparator21";
      this.toolStripSeparator21.Size = new System.Drawing.Size(184, 6);
      // 
      // jumpToInterviewTopicToolStripMenuItem
      // 
      this.jumpToInterviewTopicToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.interviewTopicsMenuItem});
      this.jumpToInterviewTopicToolStripMenuItem.Name = "jumpToInterviewTopicToolStripMenuItem";
      this.jumpToInterviewTopicToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
      this.jumpToInterviewTopicToolStripMenuItem.Text = "Step-&by-StepTopic";
      this.jumpToInterviewTopicToolStripMenuItem.DropDownOpening += new System.EventHandler(this.viewMenuOpening);
      // 
      // interviewTopicsMenuItem
      // 
      this.interviewTopicsMenuItem.Name = "interviewTopicsMenuItem";
      this.interviewTopicsMenuItem.Size = new System.Drawing.Size(129, 22);
      this.interviewTopicsMenuItem.Tag = "viewInterviewTopics";
      this.interviewTopicsMenuItem.Text = "<topics>";
      // 
      // toolStripSeparator15
      // 
      this.toolStripSeparator15.Name = "toolStripSeparator15";
      this.toolStripSeparator15.Size = new System.Drawing.Size(184, 6);
      // 
      // smartWorksheetsToolStripMenuItem
      // 
      this.smartWorksheetsToolStripMenuItem.Name = "smartWorksheetsToolStripMenuItem";
      this.smartWorksheetsToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
      this.smartWorksheetsToolStripMenuItem.Tag = "viewSmartWorksheets";
      this.smartWorksheetsToolStripMenuItem.Text = "Smart &Worksheets";
      this.smartWorksheetsToolStripMenuItem.Click += new System.EventHandler(this.smartWorksheetsToolStripMenuItem_Click);
      // 
      // statusBarToolStripMenuItem
      // 
      this.statusBarToolStripMenuItem.Name = "statusBarToolStripMenuItem";
      this.statusBarToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
      this.statusBarToolStripMenuItem.Tag = "viewStatusBar";
      this.statusBarToolStripMenuItem.Text = "Status &Bar";
      this.statusBarToolStripMenuItem.Click += new System.EventHandler(this.statusBarToolStripMenuItem_Click);
      // 
      // liveCommunityToolStripMenuItem
      // 
      this.liveCommunityToolStripMenuItem.CheckOnClick = true;
      this.liveCommunityToolStripMenuItem.Name = "liveCommunityToolStripMenuItem";
      this.liveCommunityToolStripMenuItem.Size = new System.Drawing.Size(187, 22);
      this.liveCommunityToolStripMenuItem.Tag = "liveCommunity";
      this.liveCommunityToolStripMenuItem.Text = "Live Community";
      this.liveCommunityToolStripMenuItem.Click += new System.EventHandler(this.liveCommunityToolStripMenuItem_Click);
      // 
      // homeBaseViewToolStripMenuItem
      // 
      this.homeBaseViewToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.homeBaseLiveCommunityToolStripMenuItem});
      this.homeBaseViewToolStripMenuItem.Name = "homeBaseViewToolStripMenuItem";
      this.homeBaseViewToolStripMenuItem.Size = new System.Drawing.Size(41, 20);
      this.homeBaseViewToolStripMenuItem.Tag = "homeBaseView";
      this.homeBaseViewToolStripMenuItem.Text = "&View";
      this.homeBaseViewToolStripMenuItem.DropDownOpening += new System.EventHandler(this.viewMenuOpening);
      // 
      // homeBaseLiveCommunityToolStripMenuItem
      // 
      this.homeBaseLiveCommunityToolStripMenuItem.CheckOnClick = true;
      this.homeBaseLiveCommunityToolStripMenuItem.Name = "homeBaseLiveCommunityToolStripMenuItem";
      this.homeBaseLiveCommunityToolStripMenuItem.Size = new System.Drawing.Size(160, 22);
      this.homeBaseLiveCommunityToolStripMenuItem.Tag = "liveCommunity";
      this.homeBaseLiveCommunityToolStripMenuItem.Text = "Live Community";
      this.homeBaseLiveCommunityToolStripMenuItem.Click += new System.EventHandler(this.liveCommunityToolStripMenuItem_Click);
      // 
      // formsToolStripMenuItem
      // 
      this.formsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.quickZoomToolStripMenuItem,
            this.removeFormToolStripMenuItem,
            this.toolStripSeparator13,
            this.linkFieldToolStripMenuItem,
            this.selectLineToolStripMenuItem,
            this.toolStripSeparator14,
            this.guideMeToolStripMenuItem,
            this.toolStripSeparator16,
            this.findPreviousErrorToolStripMenuItem,
            this.findNextErrorToolStripMenuItem,
            this.addFormToolStripMenuItem});
      this.formsToolStripMenuItem.Name = "formsToolStripMenuItem";
      this.formsToolStripMenuItem.Size = new System.Drawing.Size(48, 20);
      this.formsToolStripMenuItem.Tag = "forms";
      this.formsToolStripMenuItem.Text = "F&orms";
      this.formsToolStripMenuItem.DropDownOpening += new System.EventHandler(this.formsMenuOpening);
      // 
      // quickZoomToolStripMenuItem
      // 
      this.quickZoomToolStripMenuItem.Name = "quickZoomToolStripMenuItem";
      this.quickZoomToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Q)));
      this.quickZoomToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
      this.quickZoomToolStripMenuItem.Tag = "formsQuickZoom";
      this.quickZoomToolStripMenuItem.Text = "&QuickZoom";
      this.quickZoomToolStripMenuItem.Click += new System.EventHandler(this.quickZoomToolStripMenuItem_Click);
      // 
      // removeFormToolStripMenuItem
      // 
      this.removeFormToolStripMenuItem.Name = "removeFormToolStripMenuItem";
      this.removeFormToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
      this.removeFormToolStripMenuItem.Tag = "formsRemove";
      this.removeFormToolStripMenuItem.Text = "<runtime>";
      this.removeFormToolStripMenuItem.Click += new System.EventHandler(this.removeFormToolStripMenuItem_Click);
      // 
      // toolStripSeparator13
      // 
      this.toolStripSeparator13.Name = "toolStripSeparator13";
      this.toolStripSeparator13.Size = new System.Drawing.Size(192, 6);
      this.toolStripSeparator13.Tag = "forms";
      // 
      // linkFieldToolStripMenuItem
      // 
      this.linkFieldToolStripMenuItem.Name = "linkFieldToolStripMenuItem";
      this.linkFieldToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
      this.linkFieldToolStripMenuItem.Tag = "formsLinkField";
      this.linkFieldToolStripMenuItem.Text = "Lin&k Field...";
      this.linkFieldToolStripMenuItem.Click += new System.EventHandler(this.linkFieldToolStripMenuItem_Click);
      // 
      // selectLineToolStripMenuItem
      // 
      this.selectLineToolStripMenuItem.Name = "selectLineToolStripMenuItem";
      this.selectLineToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.L)));
      this.selectLineToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
      this.selectLineToolStripMenuItem.Tag = "formsSelectLine";
      this.selectLineToolStripMenuItem.Text = "Select &Line...";
      this.selectLineToolStripMenuItem.Click += new System.EventHandler(this.selectLineToolStripMenuItem_Click);
      // 
      // toolStripSeparator14
      // 
      this.toolStripSeparator14.Name = "toolStripSeparator14";
      this.toolStripSeparator14.Size = new System.Drawing.Size(192, 6);
      this.toolStripSeparator14.Tag = "forms";
      // 
      // guideMeToolStripMenuItem
      // 
      this.guideMeToolStripMenuItem.Name = "guideMeToolStripMenuItem";
      this.guideMeToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.G)));
      this.guideMeToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
      this.guideMeToolStripMenuItem.Tag = "formsGuideMe";
      this.guideMeToolStripMenuItem.Text = "&Guide Me";
      this.guideMeToolStripMenuItem.Click += new System.EventHandler(this.guideMeToolStripMenuItem_Click);
      // 
      // toolStripSeparator16
      // 
      this.toolStripSeparator16.Name = "toolStripSeparator16";
      this.toolStripSeparator16.Size = new System.Drawing.Size(192, 6);
      // 
      // findPreviousErrorToolStripMenuItem
      // 
      this.findPreviousErrorToolStripMenuItem.Name = "findPreviousErrorToolStripMenuItem";
      this.findPreviousErrorToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F6;
      this.findPreviousErrorToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
      this.findPreviousErrorToolStripMenuItem.Tag = "formsFindPreviousError";
      this.findPreviousErrorToolStripMenuItem.Text = "Find &Previous Error";
      this.findPreviousErrorToolStripMenuItem.Visible = false;
      this.findPreviousErrorToolStripMenuItem.Click += new System.EventHandler(this.findPreviousErrorToolStripMenuItem_Click);
      // 
      // findNextErrorToolStripMenuItem
      // 
      this.findNextErrorToolStripMenuItem.Name = "findNextErrorToolStripMenuItem";
      this.findNextErrorToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F7;
      this.findNextErrorToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
      this.findNextErrorToolStripMenuItem.Tag = "formsFindNextError";
      this.findNextErrorToolStripMenuItem.Text = "Find &Next Error";
      this.findNextErrorToolStripMenuItem.Click += new System.EventHandler(this.findNextErrorToolStripMenuItem_Click);
      // 
      // addFormToolStripMenuItem
      // 
      this.addFormToolStripMenuItem.Name = "addFormToolStripMenuItem";
      this.addFormToolStripMenuItem.Size = new System.Drawing.Size(195, 22);
      this.addFormToolStripMenuItem.Tag = "formsAddForm";
      this.addFormToolStripMenuItem.Text = "&Add Form...";
      this.addFormToolStripMenuItem.Click += new System.EventHandler(this.addFormToolStripMenuItem_Click);
      // 
      // toolsStripMenuItem
      // 
      this.toolsStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.myCTaxDataToolStripMenuItem,
            this.finalReviewToolStripMenuItem,
            this.toolStripSeparator17,
            this.topicListToolStripMenuItem,
            this.toolStripSeparator18,
            this.calculatorToolStripMenuItem,
            this.toolStripSeparator20,
            this.taxSummaryToolStripMenuItem,
            this.taxHistoryToolStripMenuItem,
            this.toolStripSeparator19,
            this.orderSummaryToolStripMenuItem});
      this.toolsStripMenuItem.Name = "toolsStripMenuItem";
      this.toolsStripMenuItem.Size = new System.Drawing.Size(44, 20);
      this.toolsStripMenuItem.Tag = "file";
      this.toolsStripMenuItem.Text = "&Tools";
      this.toolsStripMenuItem.DropDownOpening += new System.EventHandler(this.toolsMenuOpening);
      // 
      // myCTaxDataToolStripMenuItem
      // 
      this.myCTaxDataToolStripMenuItem.Name = "myCTaxDataToolStripMenuItem";
      this.myCTaxDataToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
      this.myCTaxDataToolStripMenuItem.Text = "My Tax &Data";
      this.myCTaxDataToolStripMenuItem.Click += new System.EventHandler(this.myCTaxDataToolStripMenuItem_Click);
      // 
      // finalReviewToolStripMenuItem
      // 
      this.finalReviewToolStripMenuItem.Name = "finalReviewToolStripMenuItem";
      this.finalReviewToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
      this.finalReviewToolStripMenuItem.Text = "Final &Review";
      this.finalReviewToolStripMenuItem.Click += new System.EventHandler(this.finalReviewToolStripMenuItem_Click);
      // 
      // toolStripSeparator17
      // 
      this.toolStripSeparator17.Name = "toolStripSeparator17";
      this.toolStripSeparator17.Size = new System.Drawing.Size(185, 6);
      // 
      // topicListToolStripMenuItem
      // 
      this.topicListToolStripMenuItem.Name = "topicListToolStripMenuItem";
      this.topicListToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
      this.topicListToolStripMenuItem.Text = "&Topic List";
      this.topicListToolStripMenuItem.Click += new System.EventHandler(this.topicListToolStripMenuItem_Click);
      // 
      // toolStripSeparator18
      // 
      this.toolStripSeparator18.Name = "toolStripSeparator18";
      this.toolStripSeparator18.Size = new System.Drawing.Size(185, 6);
      // 
      // calculatorToolStripMenuItem
      // 
      this.calculatorToolStripMenuItem.Name = "calculatorToolStripMenuItem";
      this.calculatorToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
      this.calculatorToolStripMenuItem.Text = "&Calculator";
      this.calculatorToolStripMenuItem.Click += new System.EventHandler(this.calculatorToolStripMenuItem_Click);
      // 
      // toolStripSeparator20
      // 
      this.toolStripSeparator20.Name = "toolStripSeparator20";
      this.toolStripSeparator20.Size = new System.Drawing.Size(185, 6);
      // 
      // taxSummaryToolStripMenuItem
      // 
      this.taxSummaryToolStripMenuItem.Name = "taxSummaryToolStripMenuItem";
      this.taxSummaryToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.T)));
      this.taxSummaryToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
      this.taxSummaryToolStripMenuItem.Tag = "taxSummary";
      this.taxSummaryToolStripMenuItem.Text = "Tax &Summary";
      this.taxSummaryToolStripMenuItem.Click += new System.EventHandler(this.taxSummaryToolStripMenuItem_Click);
      // 
      // taxHistoryToolStripMenuItem
      // 
      this.taxHistoryToolStripMenuItem.Name = "taxHistoryToolStripMenuItem";
      this.taxHistoryToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.H)));
      this.taxHistoryToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
      this.taxHistoryToolStripMenuItem.Tag = "taxHistory";
      this.taxHistoryToolStripMenuItem.Text = "Tax &History";
      this.taxHistoryToolStripMenuItem.Click += new System.EventHandler(this.taxHistoryToolStripMenuItem_Click);
      // 
      // toolStripSeparator19
      // 
      this.toolStripSeparator19.Name = "toolStripSeparator19";
      this.toolStripSeparator19.Size = new System.Drawing.Size(185, 6);
      // 
      // orderSummaryToolStripMenuItem
      // 
      this.orderSummaryToolStripMenuItem.Name = "orderSummaryToolStripMenuItem";
      this.orderSummaryToolStripMenuItem.Size = new System.Drawing.Size(188, 22);
      this.orderSummaryToolStripMenuItem.Text = "&Order History";
      this.orderSummaryToolStripMenuItem.Click += new System.EventHandler(this.orderSummaryToolStripMenuItem_Click);
      // 
      // onlineStripMenuItem
      // 
      this.onlineStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.oneclickUpdatesToolStripMenuItem,
            this.downloadStateToolStripMenuItem,
            this.turboTaxWebSiteToolStripMenuItem,
            this.toolStripSeparator8,
            this.updateHistoryToolStripMenuItem,
            this.connectionPreferencesToolStripMenuItem,
            this.internetConnectionSetupToolStripMenuItem});
      this.onlineStripMenuItem.Name = "onlineStripMenuItem";
      this.onlineStripMenuItem.Size = new System.Drawing.Size(49, 20);
      this.onlineStripMenuItem.Text = "O&nline";
      this.onlineStripMenuItem.DropDownOpening += new System.EventHandler(this.onlineStripMenuItem_DropDownOpening);
      // 
      // oneclickUpdatesToolStripMenuItem
      // 
      this.oneclickUpdatesToolStripMenuItem.Name = "oneclickUpdatesToolStripMenuItem";
      this.oneclickUpdatesToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
      this.oneclickUpdatesToolStripMenuItem.Text = "Check for &Updates";
      this.oneclickUpdatesToolStripMenuItem.Click += new System.EventHandler(this.oneclickUpdatesToolStripMenuItem_Click);
      // 
      // downloadStateToolStripMenuItem
      // 
      this.downloadStateToolStripMenuItem.Name = "downloadStateToolStripMenuItem";
      this.downloadStateToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
      this.downloadStateToolStripMenuItem.Text = "&Download State";
      this.downloadStateToolStripMenuItem.Click += new System.EventHandler(this.downloadStateToolStripMenuItem_Click);
      // 
      // turboTaxWebSiteToolStripMenuItem
      // 
      this.turboTaxWebSiteToolStripMenuItem.Name = "turboTaxWebSiteToolStripMenuItem";
      this.turboTaxWebSiteToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
      this.turboTaxWebSiteToolStripMenuItem.Text = "TurboTax We&b Site";
      this.turboTaxWebSiteToolStripMenuItem.Click += new System.EventHandler(this.turboTaxWebSiteToolStripMenuItem_Click);
      // 
      // toolStripSeparator8
      // 
      this.toolStripSeparator8.Name = "toolStripSeparator8";
      this.toolStripSeparator8.Size = new System.Drawing.Size(210, 6);
      // 
      // updateHistoryToolStripMenuItem
      // 
      this.updateHistoryToolStripMenuItem.Name = "updateHistoryToolStripMenuItem";
      this.updateHistoryToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
      this.updateHistoryToolStripMenuItem.Text = "View &Installed Updates";
      this.updateHistoryToolStripMenuItem.Click += new System.EventHandler(this.updateHistoryToolStripMenuItem_Click);
      // 
      // connectionPreferencesToolStripMenuItem
      // 
      this.connectionPreferencesToolStripMenuItem.Name = "connectionPreferencesToolStripMenuItem";
      this.connectionPreferencesToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
      this.connectionPreferencesToolStripMenuItem.Text = "Updater &Preferences";
      this.connectionPreferencesToolStripMenuItem.Click += new System.EventHandler(this.connectionPreferencesToolStripMenuItem_Click);
      // 
      // internetConnectionSetupToolStripMenuItem
      // 
      this.internetConnectionSetupToolStripMenuItem.Name = "internetConnectionSetupToolStripMenuItem";
      this.internetConnectionSetupToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
      this.internetConnectionSetupToolStripMenuItem.Text = "Internet &Connection Setup";
      this.internetConnectionSetupToolStripMenuItem.Click += new System.EventHandler(this.internetConnectionSetupToolStripMenuItem_Click);
      // 
      // helpToolStripMenuItem
      // 
      this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.moreAboutThisScreenToolStripMenuItem,
            this.irsPublicationsToolStripMenuItem,
            this.TaxTopicVideosToolStripMenuItem,
            this.toolStripSeparator9,
            this.TurboTaxTipsToolStripMenuItem,
            this.TroubleshootingToolStripMenuItem,
            this.toolStripSeparator10,
            this.ServiceAndSupportToolStripMenuItem,
            this.LiveTaxAdviceToolStripMenuItem,
            this.SendUsFeedbackToolStripMenuItem,
            this.toolStripSeparator11,
            this.aboutToolStripMenuItem});
      this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
      this.helpToolStripMenuItem.Size = new System.Drawing.Size(40, 20);
      this.helpToolStripMenuItem.Text = "&Help";
      this.helpToolStripMenuItem.DropDownOpening += new System.EventHandler(this.helpMenuOpening);
      // 
      // moreAboutThisScreenToolStripMenuItem
      // 
      this.moreAboutThisScreenToolStripMenuItem.Name = "moreAboutThisScreenToolStripMenuItem";
      this.moreAboutThisScreenToolStripMenuItem.ShortcutKeys = System.Windows.Forms.Keys.F1;
      this.moreAboutThisScreenToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
      this.moreAboutThisScreenToolStripMenuItem.Tag = "More about this screen";
      this.moreAboutThisScreenToolStripMenuItem.Text = "&More About This Screen";
      this.moreAboutThisScreenToolStripMenuItem.Click += new System.EventHandler(this.moreAboutThisScreenToolStripMenuItem_Click);
      // 
      // irsPublicationsToolStripMenuItem
      // 
      this.irsPublicationsToolStripMenuItem.Name = "irsPublicationsToolStripMenuItem";
      this.irsPublicationsToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
      this.irsPublicationsToolStripMenuItem.Tag = "IRS Publications";
      this.irsPublicationsToolStripMenuItem.Text = "&IRS Publications";
      this.irsPublicationsToolStripMenuItem.Click += new System.EventHandler(this.irsPublicationsToolStripMenuItem_Click);
      // 
      // TaxTopicVideosToolStripMenuItem
      // 
      this.TaxTopicVideosToolStripMenuItem.Name = "TaxTopicVideosToolStripMenuItem";
      this.TaxTopicVideosToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
      this.TaxTopicVideosToolStripMenuItem.Tag = "Tax Topic Videos";
      this.TaxTopicVideosToolStripMenuItem.Text = "Tax Topic &Videos";
      this.TaxTopicVideosToolStripMenuItem.Click += new System.EventHandler(this.taxTopicVideosToolStripMenuItem_Click);
      // 
      // toolStripSeparator9
      // 
      this.toolStripSeparator9.Name = "toolStripSeparator9";
      this.toolStripSeparator9.Size = new System.Drawing.Size(215, 6);
      // 
      // TurboTaxTipsToolStripMenuItem
      // 
      this.TurboTaxTipsToolStripMenuItem.Name = "TurboTaxTipsToolStripMenuItem";
      this.TurboTaxTipsToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
      this.TurboTaxTipsToolStripMenuItem.Tag = "TurboTax Tips";
      this.TurboTaxTipsToolStripMenuItem.Text = "&TurboTax Tips";
      this.TurboTaxTipsToolStripMenuItem.Click += new System.EventHandler(this.TurboTaxTipsToolStripMenuItem_Click);
      // 
      // TroubleshootingToolStripMenuItem
      // 
      this.TroubleshootingToolStripMenuItem.Name = "TroubleshootingToolStripMenuItem";
      this.TroubleshootingToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
      this.TroubleshootingToolStripMenuItem.Tag = "Troubleshooting";
      this.TroubleshootingToolStripMenuItem.Text = "T&roubleshooting";
      this.TroubleshootingToolStripMenuItem.Click += new System.EventHandler(this.TroubleshootingToolStripMenuItem_Click);
      // 
      // toolStripSeparator10
      // 
      this.toolStripSeparator10.Name = "toolStripSeparator10";
      this.toolStripSeparator10.Size = new System.Drawing.Size(215, 6);
      // 
      // ServiceAndSupportToolStripMenuItem
      // 
      this.ServiceAndSupportToolStripMenuItem.Name = "ServiceAndSupportToolStripMenuItem";
      this.ServiceAndSupportToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
      this.ServiceAndSupportToolStripMenuItem.Tag = "TurboTax Support";
      this.ServiceAndSupportToolStripMenuItem.Text = "&Service and Support";
      this.ServiceAndSupportToolStripMenuItem.Click += new System.EventHandler(this.ServiceAndSupportToolStripMenuItem_Click);
      // 
      // LiveTaxAdviceToolStripMenuItem
      // 
      this.LiveTaxAdviceToolStripMenuItem.Name = "LiveTaxAdviceToolStripMenuItem";
      this.LiveTaxAdviceToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
      this.LiveTaxAdviceToolStripMenuItem.Tag = "Live Tax Advice";
      this.LiveTaxAdviceToolStripMenuItem.Text = "&Live Tax Advice";
      this.LiveTaxAdviceToolStripMenuItem.Click += new System.EventHandler(this.LiveTaxAdviceToolStripMenuItem_Click);
      // 
      // SendUsFeedbackToolStripMenuItem
      // 
      this.SendUsFeedbackToolStripMenuItem.Name = "SendUsFeedbackToolStripMenuItem";
      this.SendUsFeedbackToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
      this.SendUsFeedbackToolStripMenuItem.Tag = "Send Us Feedback";
      this.SendUsFeedbackToolStripMenuItem.Text = "Send Us &Feedback";
      this.SendUsFeedbackToolStripMenuItem.Click += new System.EventHandler(this.SendUsFeedbackToolStripMenuItem_Click);
      // 
      // toolStripSeparator11
      // 
      this.toolStripSeparator11.Name = "toolStripSeparator11";
      this.toolStripSeparator11.Size = new System.Drawing.Size(215, 6);
      // 
      // aboutToolStripMenuItem
      // 
      this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
      this.aboutToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
      this.aboutToolStripMenuItem.Text = "&About TurboTax...";
      this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
      // 
      // debugToolStripMenuItem
      // 
      this.debugToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.releaseDebuggingToolStripMenuItem,
            this.showHiddenFormToolStripMenuItem,
            this.formErrorsToolStripMenuItem,
            this.toolStripSeparator22,
            this.legacyAppNotWorkingToolStripMenuItem,
            this.problemReporterToolStripMenuItem,
            this.upgradeToolStripMenuItem,
            this.installCaliforniaToolStripMenuItem,
            this.allowTaxDebugWindowToolStripMenuItem,
            this.showTaxDebugWindowToolStripMenuItem,
            this.copyLiveCommunityUrlToClipboardToolStripMenuItem,
            this.useInternalFileDialogsToolStripMenuItem});
      this.debugToolStripMenuItem.Name = "debugToolStripMenuItem";
      this.debugToolStripMenuItem.Size = new System.Drawing.Size(50, 20);
      this.debugToolStripMenuItem.Text = "&Debug";
      this.debugToolStripMenuItem.DropDownOpening += new System.EventHandler(this.debugMenuOpening);
      // 
      // releaseDebuggingToolStripMenuItem
      // 
      this.releaseDebuggingToolStripMenuItem.Name = "releaseDebuggingToolStripMenuItem";
      this.releaseDebuggingToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
      this.releaseDebuggingToolStripMenuItem.Tag = "releaseDebugging";
      this.releaseDebuggingToolStripMenuItem.Text = "Release Debugging";
      this.releaseDebuggingToolStripMenuItem.Click += new System.EventHandler(this.releaseDebuggingToolStripMenuItem_Click);
      // 
      // showHiddenFormToolStripMenuItem
      // 
      this.showHiddenFormToolStripMenuItem.Name = "showHiddenFormToolStripMenuItem";
      this.showHiddenFormToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
      this.showHiddenFormToolStripMenuItem.Tag = "file";
      this.showHiddenFormToolStripMenuItem.Text = "&Show Hidden Form";
      this.showHiddenFormToolStripMenuItem.Click += new System.EventHandler(this.showHiddenFormToolStripMenuItem_Click);
      // 
      // formErrorsToolStripMenuItem
      // 
      this.formErrorsToolStripMenuItem.Name = "formErrorsToolStripMenuItem";
      this.formErrorsToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
      this.formErrorsToolStripMenuItem.Tag = "formErrors";
      this.formErrorsToolStripMenuItem.Text = "Form &Errors";
      this.formErrorsToolStripMenuItem.Click += new System.EventHandler(this.formErrorsToolStripMenuItem_Click);
      // 
      // toolStripSeparator22
      // 
      this.toolStripSeparator22.Name = "toolStripSeparator22";
      this.toolStripSeparator22.Size = new System.Drawing.Size(210, 6);
      // 
      // legacyAppNotWorkingToolStripMenuItem
      // 
      this.legacyAppNotWorkingToolStripMenuItem.Name = "legacyAppNotWorkingToolStripMenuItem";
      this.legacyAppNotWorkingToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
      this.legacyAppNotWorkingToolStripMenuItem.Tag = "file";
      this.legacyAppNotWorkingToolStripMenuItem.Text = "&Legacy App/Menu";
      this.legacyAppNotWorkingToolStripMenuItem.Click += new System.EventHandler(this.legacyAppNotWorkingToolStripMenuItem_Click);
      // 
      // problemReporterToolStripMenuItem
      // 
      this.problemReporterToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.crashManagedToolStripMenuItem,
            this.crashManagedbackgroundToolStripMenuItem,
            this.crashUnmanagedToolStripMenuItem,
            this.crashUnmanagedpostMessageToolStripMenuItem});
      this.problemReporterToolStripMenuItem.Name = "problemReporterToolStripMenuItem";
      this.problemReporterToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
      this.problemReporterToolStripMenuItem.Text = "&ProblemReporter";
      // 
      // crashManagedToolStripMenuItem
      // 
      this.crashManagedToolStripMenuItem.Name = "crashManagedToolStripMenuItem";
      this.crashManagedToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
      this.crashManagedToolStripMenuItem.Text = "Crash &Managed";
      this.crashManagedToolStripMenuItem.Click += new System.EventHandler(this.crashToolStripMenuItem_Click);
      // 
      // crashManagedbackgroundToolStripMenuItem
      // 
      this.crashManagedbackgroundToolStripMenuItem.Name = "crashManagedbackgroundToolStripMenuItem";
      this.crashManagedbackgroundToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
      this.crashManagedbackgroundToolStripMenuItem.Text = "Crash Managed (background)";
      this.crashManagedbackgroundToolStripMenuItem.Click += new System.EventHandler(this.crashInBackgroundToolStripMenuItem_Click);
      // 
      // crashUnmanagedToolStripMenuItem
      // 
      this.crashUnmanagedToolStripMenuItem.Name = "crashUnmanagedToolStripMenuItem";
      this.crashUnmanagedToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
      this.crashUnmanagedToolStripMenuItem.Text = "Crash &Unmanaged";
      this.crashUnmanagedToolStripMenuItem.Click += new System.EventHandler(this.crashUnmanagedToolStripMenuItem_Click);
      // 
      // crashUnmanagedpostMessageToolStripMenuItem
      // 
      this.crashUnmanagedpostMessageToolStripMenuItem.Name = "crashUnmanagedpostMessageToolStripMenuItem";
      this.crashUnmanagedpostMessageToolStripMenuItem.Size = new System.Drawing.Size(250, 22);
      this.crashUnmanagedpostMessageToolStripMenuItem.Text = "Crash Unmanaged (post message)";
      this.crashUnmanagedpostMessageToolStripMenuItem.Click += new System.EventHandler(this.crashInBackgroundUnmanagedToolStripMenuItem_Click);
      // 
      // upgradeToolStripMenuItem
      // 
      this.upgradeToolStripMenuItem.Name = "upgradeToolStripMenuItem";
      this.upgradeToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
      this.upgradeToolStripMenuItem.Text = "&Upgrade";
      this.upgradeToolStripMenuItem.Click += new System.EventHandler(this.upgradeToolStripMenuItem_Click);
      // 
      // installCaliforniaToolStripMenuItem
      // 
      this.installCaliforniaToolStripMenuItem.Name = "installCaliforniaToolStripMenuItem";
      this.installCaliforniaToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
      this.installCaliforniaToolStripMenuItem.Text = "Install &California";
      this.installCaliforniaToolStripMenuItem.Click += new System.EventHandler(this.installCaliforniaToolStripMenuItem1_Click);
      // 
      // allowTaxDebugWindowToolStripMenuItem
      // 
      this.allowTaxDebugWindowToolStripMenuItem.Name = "allowTaxDebugWindowToolStripMenuItem";
      this.allowTaxDebugWindowToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
      this.allowTaxDebugWindowToolStripMenuItem.Text = "E&nable Tax Debug Window";
      this.allowTaxDebugWindowToolStripMenuItem.Click += new System.EventHandler(this.allowTaxDebugWindowToolStripMenuItem_Click);
      // 
      // showTaxDebugWindowToolStripMenuItem
      // 
      this.showTaxDebugWindowToolStripMenuItem.Name = "showTaxDebugWindowToolStripMenuItem";
      this.showTaxDebugWindowToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
      this.showTaxDebugWindowToolStripMenuItem.Tag = "";
      this.showTaxDebugWindowToolStripMenuItem.Text = "Show Tax &Debug Window";
      this.showTaxDebugWindowToolStripMenuItem.Click += new System.EventHandler(this.showTaxDebugWindowToolStripMenuItem_Click);
      // 
      // copyLiveCommunityUrlToClipboardToolStripMenuItem
      // 
      this.copyLiveCommunityUrlToClipboardToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.copyUrToolStripMenuItem,
            this.copyTopicIDsToClipboardToolStripMenuItem,
            this.copyAllInfoToClipboardToolStripMenuItem});
      this.copyLiveCommunityUrlToClipboardToolStripMenuItem.Name = "copyLiveCommunityUrlToClipboardToolStripMenuItem";
      this.copyLiveCommunityUrlToClipboardToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
      this.copyLiveCommunityUrlToClipboardToolStripMenuItem.Text = "Li&ve Community";
      // 
      // copyUrToolStripMenuItem
      // 
      this.copyUrToolStripMenuItem.Name = "copyUrToolStripMenuItem";
      this.copyUrToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
      this.copyUrToolStripMenuItem.Text = "Copy &url to Clipboard";
      this.copyUrToolStripMenuItem.Click += new System.EventHandler(this.copyUrToolStripMenuItem_Click);
      // 
      // copyTopicIDsToClipboardToolStripMenuItem
      // 
      this.copyTopicIDsToClipboardToolStripMenuItem.Name = "copyTopicIDsToClipboardToolStripMenuItem";
      this.copyTopicIDsToClipboardToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
      this.copyTopicIDsToClipboardToolStripMenuItem.Text = "Copy Topic &IDs to Clipboard";
      this.copyTopicIDsToClipboardToolStripMenuItem.Click += new System.EventHandler(this.copyTopicIDsToClipboardToolStripMenuItem_Click);
      // 
      // copyAllInfoToClipboardToolStripMenuItem
      // 
      this.copyAllInfoToClipboardToolStripMenuItem.Name = "copyAllInfoToClipboardToolStripMenuItem";
      this.copyAllInfoToClipboardToolStripMenuItem.Size = new System.Drawing.Size(218, 22);
      this.copyAllInfoToClipboardToolStripMenuItem.Text = "Copy &All Info to Clipboard";
      this.copyAllInfoToClipboardToolStripMenuItem.Click += new System.EventHandler(this.copyAllInfoToClipboardToolStripMenuItem_Click);
      // 
      // useInternalFileDialogsToolStripMenuItem
      // 
      this.useInternalFileDialogsToolStripMenuItem.Name = "useInternalFileDialogsToolStripMenuItem";
      this.useInternalFileDialogsToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
      this.useInternalFileDialogsToolStripMenuItem.Tag = "internalFileDialog";
      this.useInternalFileDialogsToolStripMenuItem.Text = "Use Internal File Dialogs";
      this.useInternalFileDialogsToolStripMenuItem.Click += new System.EventHandler(this.useInternalFileDialogsToolStripMenuItem_Click);
      // 
      // Main
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(1028, 746);
      this.Controls.Add(this.mainLayoutTable);
      this.Controls.Add(this.headingPanel);
      this.Controls.Add(this.statusStrip);
      this.Controls.Add(this.menuStrip);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.Name = "Main";
      this.Text = "TurboTax";
      this.Shown += new System.EventHandler(this.Main_Shown);
      this.Activated += new System.EventHandler(this.Main_Activated);
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Main_FormClosing);
      this.Resize += new System.EventHandler(this.Main_Resize);
      this.statusStrip.ResumeLayout(false);
      this.statusStrip.PerformLayout();
      this.headingPanel.ResumeLayout(false);
      this.headerLayoutPanel.ResumeLayout(false);
      this.viewControlsLayoutPanel.ResumeLayout(false);
      this.viewControlsLayoutPanel.PerformLayout();
      this.mainContentContainer.Panel1.ResumeLayout(false);
      this.mainContentContainer.Panel2.ResumeLayout(false);
      this.mainContentContainer.ResumeLayout(false);
      this.trmViewPanel.ResumeLayout(false);
      this.trmViewPanel.PerformLayout();
      this.trmViewPanelHolder.ResumeLayout(false);
      this.trmPanel.ResumeLayout(false);
      this.liveCommunityHolder.ResumeLayout(false);
      this.mainLayoutTable.ResumeLayout(false);
      this.menuStrip.ResumeLayout(false);
      this.menuStrip.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();
    }

    #endregion
  }
}
