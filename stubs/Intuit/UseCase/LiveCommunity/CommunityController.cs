// Stand-in for the host's Live Community pane controller (not the real library); nothing is loaded from a network.
using System;
using System.Windows.Forms;
using Intuit.Ctg.Map;
using Intuit.Ctg.Map.UI;
using Intuit.Ctg.Wte.Kernel.Config;
using Intuit.Ctg.Wte.UseCase.Interview;
using Intuit.Ctg.Wte.UseCase.TaxReturn;

namespace Intuit.Ctg.Wte.UseCase.LiveCommunity
{
    /// <summary>The Live Community pane: a placeholder naming the community page of the current topic.</summary>
    public class CommunityController
    {
        private IWorkspace myWorkspace;
        private Panel myView;
        private Label myText;
        private bool myStarted;
        private bool myClosed;

        public CommunityController()
        {
            Logger.Instance().Info("Community: controller created");
        }

        public bool IsAvailable
        {
            get { return true; }
        }

        /// <summary>True after the user closed the pane.</summary>
        public bool IsClosed
        {
            get { return myClosed; }
        }

        /// <summary>The community page of the current topic (the product web site's community area).</summary>
        public string CurrentUrl
        {
            get
            {
                string site = ConfigManager.GetString(ConfigConst.UrlLookup, "Online.WebSite", string.Empty);
                return site.Length == 0 ? string.Empty : site.TrimEnd('/') + "/community?topic=" + Uri.EscapeDataString(Topic);
            }
        }

        public string CurrentTopicStructure
        {
            get { return TaxReturnData.Active == null ? "Home" : "Step-by-Step/" + Topic; }
        }

        public string CurrentDebugInformation
        {
            get
            {
                return "Url: " + CurrentUrl + Environment.NewLine + "Topic structure: " + CurrentTopicStructure + Environment.NewLine
                    + "Pane: " + (myClosed ? "closed" : "open") + ", " + (myStarted ? "started" : "stopped");
            }
        }

        private static string Topic
        {
            get
            {
                InterviewUseCaseController interview = InterviewUseCaseController.Current;
                return TaxReturnData.Active == null || interview == null ? "Home" : interview.CurrentTopic;
            }
        }

        public void Start(IWorkspace workspace)
        {
            Logger.Instance().Info("Community: start" + (myClosed ? " (pane closed)" : string.Empty));
            myWorkspace = workspace;
            myStarted = true;
            if (!myClosed)
            {
                Show();
            }
        }

        public void Stop()
        {
            Logger.Instance().Info("Community: stop");
            myStarted = false;
            Clear();
        }

        public void Open(IWorkspace workspace)
        {
            Logger.Instance().Info("Community: open");
            myWorkspace = workspace;
            myClosed = false;
            Show();
        }

        public void Close()
        {
            Logger.Instance().Info("Community: close");
            myClosed = true;
            Clear();
        }

        public void Refresh()
        {
            Logger.Instance().Info("Community: refresh (" + CurrentTopicStructure + ")");
            if (myView != null)
            {
                myText.Text = Describe();
            }
        }

        private void Show()
        {
            if (myView == null)
            {
                myView = UseCaseUi.CreateView("Live Community", string.Empty, out myText);
                myText.Height = 120;
            }
            myText.Text = Describe();
            if (myWorkspace != null)
            {
                myWorkspace.ShowWorkspaceControl(myView);
            }
        }

        private void Clear()
        {
            if (myWorkspace != null)
            {
                myWorkspace.ShowWorkspaceControl(null);
            }
        }

        private string Describe()
        {
            return "Questions and answers about " + Topic + "." + Environment.NewLine + CurrentUrl
                + Environment.NewLine + "(Nothing is loaded from the network in this build.)";
        }
    }
}
