// Stand-in for the host's forms-mode use-case controller (not the real library).
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Intuit.Ctg.Map;
using Intuit.Ctg.Map.Mediator;
using Intuit.Ctg.Map.UI;
using Intuit.Ctg.Wte.Service.Forms;
using Intuit.Ctg.Wte.Service.TaxDataModel;
using Intuit.Ctg.Wte.UseCase.Help;
using Intuit.Ctg.Wte.UseCase.Interview;
using Intuit.Ctg.Wte.UseCase.TaxReturn;

namespace Intuit.Ctg.Wte.UseCase.Forms
{
    /// <summary>Calculator paste request: paste now, or only ask whether paste is possible.</summary>
    public class CalculatorPasteEventArgs : EventArgs
    {
        internal CalculatorPasteEventArgs(bool isCommandExecute, string value)
        {
            IsCommandExecute = isCommandExecute;
            Value = value;
        }

        public bool IsCommandExecute { get; private set; }

        /// <summary>The calculator's result to paste.</summary>
        internal string Value { get; private set; }
    }

    /// <summary>
    /// Forms mode as plain placeholder views: the list of the return's forms and the active form's
    /// lines, filled from the interview's answers; plus calculator, tax summary/history and My Tax Data.
    /// </summary>
    public class FormsUseCaseController : ICommandTarget
    {
        private const string MainForm = "Form 1040";
        private const string HiddenForm = "Tax Computation Worksheet";
        private const string FormsField = "Forms";
        private static readonly string[] myAllForms = { MainForm, "Form W-2", "Schedule A", "Schedule B", "Schedule C", "Schedule D", "Form 8863" };

        private IWorkspace myListWorkspace;
        private ListBox myFormsList;
        private Panel myFormView;
        private Label myFormTitle;
        private ListBox myLines;
        private Label myStatus;
        private Form myCalculator;
        private string myActiveForm;
        private bool myRunning;
        private bool myShowCollapsibleWorksheets;

        public FormsUseCaseController()
        {
            Logger.Instance().Info("Forms: controller created");
        }

        /// <summary>The form shown last in forms mode or split view, with the line where the cursor is.</summary>
        internal static FormsDisplayEventArgs Shown { get; private set; }

        /// <summary>The form shown in forms mode; null outside it.</summary>
        public string ActiveFormName
        {
            get { return myRunning ? myActiveForm : null; }
        }

        public bool SupportsSearch
        {
            get { return false; }
        }

        public bool SupportsTaxSummary
        {
            get { return TaxReturnData.Active != null; }
        }

        public bool SupportsTaxHistory
        {
            get { return TaxReturnData.Active != null; }
        }

        public bool ShowCollapsibleWorksheets
        {
            get { return myShowCollapsibleWorksheets; }
            set
            {
                myShowCollapsibleWorksheets = value;
                Logger.Instance().Info("Forms: collapsible smart worksheets " + (value ? "on" : "off"));
                ShowStatus("Smart Worksheets " + (value ? "collapsible" : "expanded"));
            }
        }

        /// <summary>Shows the forms list and the active form in the two workspaces.</summary>
        public void StartOpenForms(IWorkspace formsListWorkspace, IWorkspace formWorkspace)
        {
            Logger.Instance().Info("Forms: open forms started");
            EnsureViews();
            myRunning = true;
            myListWorkspace = formsListWorkspace;
            if (myActiveForm == null || !(FormsOfReturn().Contains(myActiveForm) || myActiveForm == HiddenForm))
            {
                myActiveForm = MainForm;
            }
            ShowForm(myActiveForm);
            formsListWorkspace.ShowWorkspaceControl(myFormsList);
            formWorkspace.ShowWorkspaceControl(myFormView);
        }

        public void StopOpenForms()
        {
            Logger.Instance().Info("Forms: open forms stopped" + (myRunning ? string.Empty : " (not running)"));
            if (myRunning && myListWorkspace != null)
            {
                myListWorkspace.ShowWorkspaceControl(null);
            }
            myRunning = false;
        }

        /// <summary>Opens any form, hidden ones included, chosen from a list.</summary>
        public void OpenAnyForm(TaxReturnProject taxReturn)
        {
            Logger.Instance().Info("Forms: open any form asked" + (myRunning ? string.Empty : " (forms mode not running)"));
            string form = myRunning ? UseCaseUi.Choose("Open Form", myAllForms.Concat(new[] { HiddenForm })) : null;
            if (form != null)
            {
                ShowForm(form);
            }
        }

        public void RemoveForm()
        {
            Logger.Instance().Info("Forms: remove form " + myActiveForm);
            if (!myRunning || myActiveForm == null)
            {
                return;
            }
            if (myActiveForm == MainForm || myActiveForm == HiddenForm)
            {
                ShowStatus(myActiveForm + " cannot be removed");
                return;
            }
            string removed = myActiveForm;
            TaxReturnData.Active.Set(FormsField, string.Join("|", FormsOfReturn().Where(f => f != removed)));
            ShowForm(MainForm);
            ShowStatus(removed + " removed");
        }

        /// <summary>Adds a form, chosen from those the return does not have yet.</summary>
        public void ShowAddFormDialog()
        {
            Logger.Instance().Info("Forms: add form asked");
            if (TaxReturnData.Active == null)
            {
                return;
            }
            List<string> forms = FormsOfReturn();
            string form = UseCaseUi.Choose("Add a Form", myAllForms.Where(f => !forms.Contains(f)));
            if (form != null)
            {
                forms.Add(form);
                TaxReturnData.Active.Set(FormsField, string.Join("|", forms));
                ShowForm(form);
            }
        }

        public void ShowFormErrors()
        {
            List<int> errors = ErrorLines();
            Logger.Instance().Info("Forms: form errors shown: " + errors.Count);
            if (myRunning && errors.Count > 0)
            {
                ShowForm(MainForm);
                myLines.SelectedIndex = errors[0];
            }
            ShowStatus(errors.Count == 0 ? "No errors" : errors.Count + " empty lines on " + MainForm);
        }

        /// <summary>A small calculator whose result can be pasted into the active field.</summary>
        public void ShowCalculator()
        {
            Logger.Instance().Info("Forms: calculator shown");
            if (myCalculator == null || myCalculator.IsDisposed)
            {
                myCalculator = CreateCalculator();
            }
            myCalculator.Show();
            myCalculator.Activate();
        }

        /// <summary>Lists every field of the open return in a window.</summary>
        public void ShowMyTaxDataView()
        {
            TaxReturnData data = TaxReturnData.Active;
            Logger.Instance().Info("Forms: My Tax Data shown" + (data == null ? " (no return open)" : string.Empty));
            string text = data == null ? "No tax return is open." : string.Join(Environment.NewLine, data.Names.Select(n => n + ": " + data.Get(n)));
            Form window = new Form { Text = "My Tax Data", Width = 480, Height = 360 };
            window.Controls.Add(new TextBox { Multiline = true, ReadOnly = true, Dock = DockStyle.Fill, ScrollBars = ScrollBars.Both, Text = text });
            window.Show();
        }

        /// <summary>Shows the summary as a form in forms mode; false when forms mode is not running.</summary>
        public bool ShowTaxSummary(bool federal)
        {
            bool shown = myRunning && TaxReturnData.Active != null;
            Logger.Instance().Info("Forms: tax summary (" + federal + ") " + (shown ? "shown" : "not available here"));
            if (shown)
            {
                ShowForm("Tax Summary");
            }
            return shown;
        }

        /// <summary>Shows the history of a return transferred from a prior year; false without one or outside forms mode.</summary>
        public bool ShowTaxHistory(bool federal, object context)
        {
            bool shown = myRunning && TaxReturnData.Active != null && TaxReturnData.Active.Get("PriorYear").Length > 0;
            Logger.Instance().Info("Forms: tax history (" + federal + ") " + (shown ? "shown" : "not available here"));
            if (shown)
            {
                ShowForm("Tax History");
            }
            return shown;
        }

        public bool CanExecute(string messageKey, EventArgs args)
        {
            bool form = myRunning && myActiveForm != null && TaxReturnData.Active != null;
            bool result;
            switch (UseCaseUi.CommandName(messageKey))
            {
                case "FormsSelectLine":
                case "FormsQuickZoom":
                case "FormsLink":
                case "EasyStepGuideMe":
                    result = form;
                    break;
                case "FormsErrors":
                case "FormsNextError":
                case "FormsPreviousError":
                    result = form && ErrorLines().Count > 0;
                    break;
                case "EditCopy":
                    result = form && myLines.SelectedIndex >= 0;
                    break;
                case "MoreAboutThisScreen":
                    result = true;
                    break;
                default:
                    result = false;
                    break;
            }
            Logger.Instance().Info("Forms: can execute " + UseCaseUi.CommandName(messageKey) + ": " + result);
            return result;
        }

        public bool Execute(string messageKey, EventArgs args)
        {
            string command = UseCaseUi.CommandName(messageKey);
            if (!CanExecute(messageKey, args))
            {
                return false;
            }
            List<int> errors = ErrorLines();
            if (errors.Count > 0 && command.EndsWith("Error", StringComparison.Ordinal) && myActiveForm != MainForm)
            {
                ShowForm(MainForm);
            }
            int line = myLines.SelectedIndex;
            switch (command)
            {
                case "FormsSelectLine":
                    myLines.SelectedIndex = (line + 1) % myLines.Items.Count;
                    break;
                case "FormsNextError":
                    myLines.SelectedIndex = errors.Where(e => e > line).DefaultIfEmpty(errors[0]).First();
                    break;
                case "FormsPreviousError":
                    myLines.SelectedIndex = errors.Where(e => e < line).DefaultIfEmpty(errors[errors.Count - 1]).Last();
                    break;
                case "FormsQuickZoom":
                    string supporting = TopicOfLine() == "Income" ? "Form W-2" : TopicOfLine() == "Deductions & Credits" ? "Schedule A" : null;
                    if (supporting == null)
                    {
                        ShowStatus("No supporting form for this line");
                    }
                    else
                    {
                        ShowForm(supporting);
                    }
                    break;
                case "FormsLink":
                    ShowStatus("Line linked: " + myLines.SelectedItem);
                    break;
                case "EasyStepGuideMe":
                    InterviewUseCaseController interview = InterviewUseCaseController.Current;
                    if (interview != null)
                    {
                        interview.GoToTopic(TopicOfLine());
                    }
                    break;
                case "EditCopy":
                    Clipboard.SetText(myLines.SelectedItem.ToString());
                    break;
                case "MoreAboutThisScreen":
                    HelpUseCaseController.JumpTo("Forms: " + myActiveForm, "More about this screen");
                    break;
            }
            Logger.Instance().Info("Forms: executed " + command + " on " + myActiveForm);
            return true;
        }

        /// <summary>Publishes a forms event for the form shown and the line where the cursor is.</summary>
        internal static void PublishShown(string key, object sender, string form, int line)
        {
            Shown = new FormsDisplayEventArgs { FormID = form.Replace(" ", string.Empty), DisplayName = form, FieldIndex = line };
            UseCaseMeditor.EventMediator.Publish(key, sender, Shown);
        }

        /// <summary>The lines of a form, filled from the open return's interview answers.</summary>
        internal static List<string> FormLines(string form)
        {
            TaxReturnData data = TaxReturnData.Active;
            Func<string, string> line = topic =>
            {
                string value = data == null ? string.Empty : data.Get(topic).Replace("\r\n", "; ").Replace("\n", "; ");
                return topic + ": " + (value.Length == 0 ? "(empty)" : value);
            };
            switch (form)
            {
                case MainForm:
                    return InterviewUseCaseController.Topics.Select((t, i) => "Line " + (i + 1) + "  " + line(t[0])).ToList();
                case "Form W-2":
                    return new List<string> { line("Income") };
                case "Schedule A":
                    return new List<string> { line("Deductions & Credits") };
                case HiddenForm:
                    return new List<string> { "Computed by the tax engine from " + MainForm };
                case "Tax Summary":
                    int answered = InterviewUseCaseController.Topics.Count(t => data != null && data.Get(t[0]).Length > 0);
                    return new List<string> { "Formset: " + (data == null ? "none" : data.FormsetId), "Topics answered: " + answered + " of " + InterviewUseCaseController.Topics.Length, line(InterviewUseCaseController.StateTopic) };
                case "Tax History":
                    return new List<string> { "Prior-year return: " + data.Get("PriorYear"), "Fields transferred: " + data.Get("Imported").Split(new[] { '|' }, StringSplitOptions.RemoveEmptyEntries).Length };
                default:
                    return new List<string> { "No entries on " + form };
            }
        }

        private List<string> FormsOfReturn()
        {
            string forms = TaxReturnData.Active == null ? string.Empty : TaxReturnData.Active.Get(FormsField);
            return forms.Length == 0 ? new List<string> { MainForm, "Form W-2", "Schedule A" } : forms.Split('|').ToList();
        }

        private List<int> ErrorLines()
        {
            List<string> lines = FormLines(MainForm);
            return Enumerable.Range(0, lines.Count).Where(i => lines[i].EndsWith("(empty)", StringComparison.Ordinal)).ToList();
        }

        private string TopicOfLine()
        {
            switch (myActiveForm)
            {
                case "Form W-2":
                    return "Income";
                case "Schedule A":
                    return "Deductions & Credits";
                case MainForm:
                    return InterviewUseCaseController.Topics[Math.Max(0, myLines.SelectedIndex)][0];
                default:
                    return InterviewUseCaseController.Topics[0][0];
            }
        }

        private void ShowForm(string form)
        {
            EnsureViews();
            myActiveForm = form;
            myFormsList.Items.Clear();
            myFormsList.Items.AddRange(FormsOfReturn().Cast<object>().ToArray());
            myFormsList.SelectedItem = form;
            myFormTitle.Text = form;
            myLines.Items.Clear();
            myLines.Items.AddRange(FormLines(form).Cast<object>().ToArray());
            ShowStatus(string.Empty);
            Logger.Instance().Info("Forms: showing " + form);
            if (myRunning)
            {
                PublishShown(UseCaseEvents.TaxFormNavigatedEvent, this, form, myLines.SelectedIndex);
            }
        }

        private void ShowStatus(string text)
        {
            if (myStatus != null)
            {
                myStatus.Text = text;
            }
        }

        private void EnsureViews()
        {
            if (myFormView != null)
            {
                return;
            }
            myFormsList = new ListBox { Name = "formsList" };
            myFormsList.SelectedIndexChanged += delegate
            {
                string form = myFormsList.SelectedItem as string;
                if (form != null && form != myActiveForm)
                {
                    ShowForm(form);
                }
            };
            myFormView = UseCaseUi.CreateView("Forms", string.Empty, out myFormTitle);
            myLines = new ListBox { Dock = DockStyle.Fill };
            myStatus = new Label { Dock = DockStyle.Bottom, Height = 24 };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40 };
            UseCaseUi.AddButton(buttons, "Back to Step-by-Step", delegate
            {
                InterviewUseCaseController interview = InterviewUseCaseController.Current;
                if (interview != null)
                {
                    interview.RequestInterview();
                }
            });
            myFormView.Controls.Add(myStatus);
            myFormView.Controls.Add(buttons);
            myFormView.Controls.Add(myLines);
            myLines.BringToFront();
        }

        private Form CreateCalculator()
        {
            Form calculator = new Form { Text = "Calculator", Width = 300, Height = 150, MinimizeBox = false, MaximizeBox = false, ShowInTaskbar = false };
            TextBox expression = new TextBox { Dock = DockStyle.Top };
            Label result = new Label { Dock = DockStyle.Top, Height = 24 };
            FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 40 };
            Button paste = null;
            UseCaseUi.AddButton(buttons, "=", delegate
            {
                try
                {
                    result.Text = Convert.ToString(new DataTable().Compute(expression.Text, string.Empty), System.Globalization.CultureInfo.InvariantCulture);
                }
                catch (Exception ex) when (ex is EvaluateException || ex is SyntaxErrorException || ex is InvalidCastException || ex is OverflowException)
                {
                    result.Text = "Error";
                }
                object canPaste = UseCaseMeditor.CommandMediator.Publish("Intuit.Ctg.Wte.UseCase.Commands.CalculatorPaste", this, new CalculatorPasteEventArgs(false, result.Text));
                paste.Enabled = canPaste != null && result.Text != "Error";
                Logger.Instance().Info("Calculator: " + expression.Text + " = " + result.Text);
            });
            paste = UseCaseUi.AddButton(buttons, "Paste", delegate
            {
                Logger.Instance().Info("Calculator: paste " + result.Text);
                UseCaseMeditor.CommandMediator.Publish("Intuit.Ctg.Wte.UseCase.Commands.CalculatorPaste", this, new CalculatorPasteEventArgs(true, result.Text));
            });
            paste.Enabled = false;
            calculator.AcceptButton = (IButtonControl)buttons.Controls[0];
            calculator.Controls.Add(result);
            calculator.Controls.Add(expression);
            calculator.Controls.Add(buttons);
            return calculator;
        }
    }
}
