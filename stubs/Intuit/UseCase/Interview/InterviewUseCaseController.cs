// Stand-in for the host's Step-by-Step interview use-case controller (not the real library).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Intuit.Ctg.Map;
using Intuit.Ctg.Map.Factory;
using Intuit.Ctg.Map.Mediator;
using Intuit.Ctg.Map.UI;
using Intuit.Ctg.Wte.Service.Interview;
using Intuit.Ctg.Wte.Service.Outline;
using Intuit.Ctg.Wte.UseCase.Forms;
using Intuit.Ctg.Wte.UseCase.Help;
using Intuit.Ctg.Wte.UseCase.TaxReturn;

namespace Intuit.Ctg.Wte.UseCase.Interview
{
    /// <summary>
    /// The interview as a plain placeholder view: one answer field per topic, kept in the open return;
    /// its buttons raise the mode events the main form listens to. It is also the interview engine and its
    /// outline (registered with Ioc as IInterview and IOutline): each move to a topic raises Navigated.
    /// </summary>
    public class InterviewUseCaseController : ICommandTarget, IInterview, IOutline
    {
        internal const string StateTopic = "State Taxes";

        /// <summary>The interview's topics: category name, outline identifier, question.</summary>
        internal static readonly string[][] Topics =
        {
            new[] { "Personal Info", "EP_PERSONALINFO", "Your name, address and filing status" },
            new[] { "Income", "EP_INCOME", "Wages, interest and other income (one item per line)" },
            new[] { "Deductions & Credits", "EP_DEDUCTIONS", "Deductions and credits you claim (one per line)" },
            new[] { "Other Tax Situations", "EP_OTHER", "Estimated tax payments and other situations" },
            new[] { "Federal Review", "EP_REVIEW", "Notes for the federal review" },
            new[] { StateTopic, "EP_STATE", "States you lived or worked in (two-letter codes, e.g. CA NY)" },
            new[] { "File", "EP_FILING.xml", "How you want to file (e-file or mail)" }
        };

        private IWorkspace myWorkspace;
        private Panel myView;
        private Label myQuestion;
        private TextBox myAnswer;
        private Label myStatus;
        private TextBox mySplitForms;
        private ListBox myTopicList;
        private Panel myCommunityPanel;
        private FlowLayoutPanel myButtons;
        private Button mySplitButton;
        private int myTopicIndex;
        private bool myRunning;
        private bool mySuspended;
        private bool mySplitViewEnabled;
        private bool myLoading;

        public InterviewUseCaseController()
        {
            Current = this;
            Ioc.Register<IInterview>(this);
            Ioc.Register<IOutline>(this);
            Logger.Instance().Info("Interview: controller created");
        }

        public event EventHandler<NavigationChangeEventArgs> Navigated;

        public event EventHandler CreatedView;

        public event EventHandler SwitchToInterview;

        public event EventHandler EndSplitMode;

        public event EventHandler SwitchToSplitMode;

        public event EventHandler ShowMoreInfoHelp;

        public event EventHandler OpenLiveCommunityWindow;

        /// <summary>The controller the program created last.</summary>
        internal static InterviewUseCaseController Current { get; private set; }

        /// <summary>The topic shown (category name).</summary>
        internal string CurrentTopic
        {
            get { return Topics[myTopicIndex][0]; }
        }

        /// <summary>The topic shown in the outline, innermost first: the topic's identifier, then its category.</summary>
        public ICollection<OutlineItem> CurrentItemHierarchy
        {
            get { return new[] { new OutlineItem { Identifier = Topics[myTopicIndex][1] }, new OutlineItem { CategoryName = CurrentTopic } }; }
        }

        /// <summary>The panel on the interview view that hosts the Live Community pane.</summary>
        public Panel LiveCommunityPanel
        {
            get
            {
                EnsureView();
                return myCommunityPanel;
            }
        }

        /// <summary>Split view: the forms are shown beside the interview.</summary>
        public bool SplitViewEnabled
        {
            get { return mySplitViewEnabled; }
            set
            {
                mySplitViewEnabled = value;
                Logger.Instance().Info("Interview: split view " + (value ? "enabled" : "disabled"));
                ShowTopic();
                if (value)
                {
                    FormsUseCaseController.PublishShown(UseCaseEvents.UserExpandedSplitView, this, "Form 1040", myTopicIndex);
                    FormsUseCaseController.PublishShown(UseCaseEvents.TaxFormNavigatedEvent, this, "Form 1040", myTopicIndex);
                }
            }
        }

        public bool EnableSearch { get; set; }

        /// <summary>Shows the interview in the workspace and raises CreatedView.</summary>
        public void Start(IWorkspace workspace, TaxReturnMode mode)
        {
            Logger.Instance().Info("Interview: start (" + mode + ", search " + (EnableSearch ? "on" : "off") + ")");
            EnsureView();
            myWorkspace = workspace;
            myRunning = true;
            mySuspended = false;
            myTopicIndex = 0;
            ShowTopic();
            workspace.ShowWorkspaceControl(myView);
            myAnswer.Select();
            CreatedView?.Invoke(this, EventArgs.Empty);
        }

        public void Stop()
        {
            Logger.Instance().Info("Interview: stop" + (myRunning ? string.Empty : " (not running)"));
            if (myRunning && myWorkspace != null)
            {
                myWorkspace.ShowWorkspaceControl(null);
            }
            myRunning = false;
            mySuspended = false;
        }

        /// <summary>Forms mode takes the workspace; the interview keeps its state.</summary>
        public void SuspendInterview()
        {
            Logger.Instance().Info("Interview: suspended");
            mySuspended = true;
        }

        public void ResumeInterview(IWorkspace workspace)
        {
            Logger.Instance().Info("Interview: resumed" + (myRunning ? string.Empty : " (not running)"));
            mySuspended = false;
            myWorkspace = workspace;
            if (myRunning)
            {
                ShowTopic();
                workspace.ShowWorkspaceControl(myView);
            }
        }

        public void Activate()
        {
            Logger.Instance().Info("Interview: activated");
            if (myRunning && !mySuspended)
            {
                myAnswer.Select();
            }
        }

        public void SetInterviewAssets(InterviewAssets assets)
        {
            EnsureView();
            myButtons.BackgroundImage = assets.BottomPanelBackground;
            Logger.Instance().Info("Interview: assets set (bottom panel image " + (assets.BottomPanelBackground == null ? "none" : "given") + ")");
        }

        /// <summary>Shows the topic list beside the interview.</summary>
        public void ShowTopicList()
        {
            Logger.Instance().Info("Interview: topic list shown");
            EnsureView();
            myTopicList.Visible = true;
            myTopicList.SelectedIndex = myTopicIndex;
            myTopicList.Select();
        }

        /// <summary>E-file menu items are enabled while the interview runs on an open return.</summary>
        public void CanExecuteFilingCommand(string command, IMenuItem menuItem)
        {
            menuItem.Enabled = myRunning && TaxReturnData.Active != null;
            Logger.Instance().Info("Interview: filing command " + command + (menuItem.Enabled ? " enabled" : " disabled"));
        }

        public bool CanExecute(string messageKey, EventArgs args)
        {
            bool field = myRunning && !mySuspended && TaxReturnData.Active != null;
            bool result;
            switch (UseCaseUi.CommandName(messageKey))
            {
                case "EditUndo":
                    result = field && myAnswer.CanUndo;
                    break;
                case "EditCut":
                case "EditCopy":
                    result = field && myAnswer.SelectionLength > 0;
                    break;
                case "EditPaste":
                    result = field && ClipboardHasText();
                    break;
                case "EditOverride":
                case "EditEstimate":
                case "EditItemize":
                case "CalculatorPaste":
                    result = field;
                    break;
                case "EditIsCancelOverride":
                    result = field && Flag("overridden");
                    break;
                case "EditIsUnmarkEstimated":
                    result = field && Flag("estimated");
                    break;
                case "MoreAboutThisScreen":
                    result = true;
                    break;
                default:
                    result = false;
                    break;
            }
            Logger.Instance().Info("Interview: can execute " + UseCaseUi.CommandName(messageKey) + ": " + result);
            return result;
        }

        public bool Execute(string messageKey, EventArgs args)
        {
            string command = UseCaseUi.CommandName(messageKey);
            if (!CanExecute(messageKey, args))
            {
                return false;
            }
            switch (command)
            {
                case "EditUndo":
                    myAnswer.Undo();
                    break;
                case "EditCut":
                    myAnswer.Cut();
                    break;
                case "EditCopy":
                    myAnswer.Copy();
                    break;
                case "EditPaste":
                    myAnswer.Paste();
                    break;
                case "EditOverride":
                    ToggleFlag("overridden");
                    break;
                case "EditEstimate":
                    ToggleFlag("estimated");
                    break;
                case "EditItemize":
                    ToggleFlag("supporting details");
                    break;
                case "CalculatorPaste":
                    CalculatorPasteEventArgs paste = args as CalculatorPasteEventArgs;
                    myAnswer.SelectedText = paste == null ? string.Empty : paste.Value;
                    break;
                case "MoreAboutThisScreen":
                    HelpUseCaseController.JumpTo("Interview: " + CurrentTopic, "More about this screen");
                    break;
            }
            Logger.Instance().Info("Interview: executed " + command + " on " + CurrentTopic);
            return true;
        }

        /// <summary>Moves the interview to a category's topic; a Step-by-Step topic jump is an EasyStep move.</summary>
        internal void GoToTopic(string category, bool easyStep = false)
        {
            int index = Array.FindIndex(Topics, t => t[0] == category);
            Logger.Instance().Info("Interview: go to topic " + category + (index < 0 ? " (no such topic)" : string.Empty));
            if (index >= 0)
            {
                myTopicIndex = index;
                ShowTopic();
                Navigated?.Invoke(this, easyStep ? new EZStepChangeEventArgs { TopicId = Topics[index][1], EntryPointId = Topics[index][1] }
                    : new NavigationChangeEventArgs { IsInterview = true });
            }
        }

        /// <summary>Asks the main form to return from forms mode to the interview.</summary>
        internal void RequestInterview()
        {
            Logger.Instance().Info("Interview: switch to interview asked");
            SwitchToInterview?.Invoke(this, EventArgs.Empty);
        }

        private void EnsureView()
        {
            if (myView != null)
            {
                return;
            }
            Label topicLine;
            myView = UseCaseUi.CreateView("Step-by-Step interview", string.Empty, out topicLine);
            myQuestion = topicLine;
            myCommunityPanel = new Panel { Name = "interviewLiveCommunityPanel", Dock = DockStyle.Right, Width = 220 };
            myTopicList = new ListBox { Dock = DockStyle.Left, Width = 180, Visible = false };
            myTopicList.Items.AddRange(Topics.Select(t => (object)t[0]).ToArray());
            myTopicList.SelectedIndexChanged += delegate
            {
                if (myTopicList.SelectedIndex >= 0 && myTopicList.SelectedIndex != myTopicIndex)
                {
                    GoToTopic(Topics[myTopicList.SelectedIndex][0]);
                }
            };
            myAnswer = new TextBox { Name = "interviewAnswer", Multiline = true, Dock = DockStyle.Top, Height = 90, ScrollBars = ScrollBars.Vertical };
            myAnswer.TextChanged += delegate
            {
                if (!myLoading && TaxReturnData.Active != null)
                {
                    TaxReturnData.Active.Set(CurrentTopic, myAnswer.Text);
                }
            };
            myStatus = new Label { Dock = DockStyle.Top, Height = 24 };
            mySplitForms = new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Vertical };
            myButtons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40 };
            UseCaseUi.AddButton(myButtons, "Next topic", delegate { GoToTopic(Topics[(myTopicIndex + 1) % Topics.Length][0]); });
            UseCaseUi.AddButton(myButtons, "Forms", delegate
            {
                Logger.Instance().Info("Interview: forms mode asked");
                UseCaseMeditor.CommandMediator.Publish("Intuit.Ctg.Wte.UseCase.Commands.SwitchActiveMode", this,
                    new SwitchActiveModeEventArgs(SwitchActiveModeEventArgs.Mode.Forms));
                if (mySuspended)
                {
                    UseCaseMeditor.EventMediator.Publish(UseCaseEvents.UserEnteredFormsModeFromInterview, this, FormsUseCaseController.Shown);
                }
            });
            mySplitButton = UseCaseUi.AddButton(myButtons, "Split view", delegate
            {
                Logger.Instance().Info("Interview: " + mySplitButton.Text + " asked");
                (mySplitViewEnabled ? EndSplitMode : SwitchToSplitMode)?.Invoke(this, EventArgs.Empty);
            });
            UseCaseUi.AddButton(myButtons, "More info", delegate { ShowMoreInfoHelp?.Invoke(this, EventArgs.Empty); });
            UseCaseUi.AddButton(myButtons, "Live Community", delegate { OpenLiveCommunityWindow?.Invoke(this, EventArgs.Empty); });
            Panel center = new Panel { Dock = DockStyle.Fill };
            center.Controls.Add(myStatus);
            center.Controls.Add(myAnswer);
            center.Controls.Add(myButtons);
            center.Controls.Add(mySplitForms);
            mySplitForms.BringToFront();
            myView.Controls.Add(myCommunityPanel);
            myView.Controls.Add(myTopicList);
            myView.Controls.Add(center);
            center.BringToFront();
        }

        /// <summary>Shows the current topic's question, answer and flags, and the forms in split view.</summary>
        private void ShowTopic()
        {
            if (myView == null)
            {
                return;
            }
            TaxReturnData data = TaxReturnData.Active;
            myLoading = true;
            myQuestion.Text = CurrentTopic + ": " + Topics[myTopicIndex][2];
            myAnswer.Text = data == null ? string.Empty : data.Get(CurrentTopic);
            myAnswer.ReadOnly = data == null;
            myAnswer.ClearUndo();
            myLoading = false;
            string[] flags = { "overridden", "estimated", "supporting details" };
            myStatus.Text = string.Join(", ", flags.Where(Flag).ToArray());
            myTopicList.SelectedIndex = myTopicIndex;
            mySplitButton.Text = mySplitViewEnabled ? "End split view" : "Split view";
            mySplitForms.Visible = mySplitViewEnabled;
            mySplitForms.Text = mySplitViewEnabled ? "Form 1040" + Environment.NewLine + string.Join(Environment.NewLine, FormsUseCaseController.FormLines("Form 1040")) : string.Empty;
        }

        private bool Flag(string flag)
        {
            return TaxReturnData.Active != null && TaxReturnData.Active.Get(CurrentTopic + "|" + flag) == "true";
        }

        private void ToggleFlag(string flag)
        {
            TaxReturnData.Active.Set(CurrentTopic + "|" + flag, Flag(flag) ? string.Empty : "true");
            ShowTopic();
        }

        private static bool ClipboardHasText()
        {
            try
            {
                return Clipboard.ContainsText();
            }
            catch (Exception ex)
            {
                Logger.Instance().Error("Interview: clipboard not readable", ex);
                return false;
            }
        }
    }
}
