// Stand-in for the host's home page (tax return manager) use-case controller (not the real library).
using System;
using System.Windows.Forms;
using Intuit.Ctg.Map;
using Intuit.Ctg.Map.Mediator;
using Intuit.Ctg.Map.UI;
using Intuit.Ctg.Wte.UseCase.Help;
using Intuit.Ctg.Wte.UseCase.TaxReturn;

namespace Intuit.Ctg.Wte.UseCase.HomeBase
{
    /// <summary>The home page shown while no return is open: start, open, or reopen a recent return.</summary>
    public class HomeBaseUseCaseController : ICommandTarget
    {
        private IWorkspace myWorkspace;

        public HomeBaseUseCaseController()
        {
            Logger.Instance().Info("Home: controller created");
        }

        /// <summary>The home page has no Live Community pane of its own.</summary>
        public bool HasLiveCommunity
        {
            get { return false; }
        }

        public void Start(IWorkspace workspace)
        {
            Logger.Instance().Info("Home: start");
            myWorkspace = workspace;
            Label text;
            Panel view = UseCaseUi.CreateView("Home", "No tax return is open. Start a new return, or continue one you saved.", out text);
            FlowLayoutPanel actions = new FlowLayoutPanel { Dock = DockStyle.Fill, FlowDirection = FlowDirection.TopDown };
            UseCaseUi.AddButton(actions, "Start a new tax return", delegate
            {
                UseCaseMeditor.CommandMediator.Publish(Commands.NewTaxReturn, this, new NewTaxReturnEventArgs());
            });
            UseCaseUi.AddButton(actions, "Open a tax return", delegate
            {
                UseCaseMeditor.CommandMediator.Publish(Commands.OpenTaxReturn, this, new OpenTaxReturnEventArgs());
            });
            foreach (string file in TaxReturnUseCaseController.RecentFiles)
            {
                LinkLabel link = new LinkLabel { Text = file, AutoSize = true };
                string recent = file;
                link.LinkClicked += delegate
                {
                    if (TaxReturnUseCaseController.Current != null)
                    {
                        TaxReturnUseCaseController.Current.OpenRecentFile(recent);
                    }
                };
                actions.Controls.Add(link);
            }
            view.Controls.Add(actions);
            actions.BringToFront();
            workspace.ShowWorkspaceControl(view);
        }

        public void Stop()
        {
            Logger.Instance().Info("Home: stop");
            if (myWorkspace != null)
            {
                myWorkspace.ShowWorkspaceControl(null);
                myWorkspace = null;
            }
        }

        /// <summary>Only More About This Screen applies to the home page.</summary>
        public bool CanExecute(string messageKey, EventArgs args)
        {
            bool result = UseCaseUi.CommandName(messageKey) == "MoreAboutThisScreen";
            Logger.Instance().Info("Home: can execute " + UseCaseUi.CommandName(messageKey) + ": " + result);
            return result;
        }

        public bool Execute(string messageKey, EventArgs args)
        {
            if (!CanExecute(messageKey, args))
            {
                return false;
            }
            HelpUseCaseController.JumpTo("Home", "More about this screen");
            return true;
        }
    }
}
