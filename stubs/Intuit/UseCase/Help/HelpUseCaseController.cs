// Stand-in for the host's help and feedback use-case controllers (not the real library).
using System;
using System.Diagnostics;
using System.Reflection;
using System.Windows.Forms;
using Intuit.Ctg.Map;
using Intuit.Ctg.Map.UI;
using Intuit.Ctg.Wte.Kernel;
using Intuit.Ctg.Wte.Kernel.Config;
using Intuit.Ctg.Wte.UseCase.TaxReturn;

namespace Intuit.Ctg.Wte.UseCase.Help
{
    /// <summary>Feedback use case; created by the main form, nothing else is asked of it.</summary>
    public class FeedbackUseCaseController
    {
        public FeedbackUseCaseController()
        {
            Logger.Instance().Info("Feedback: controller created");
        }
    }

    /// <summary>
    /// Help: opens the destinations of the help menu items (NavMenuContent names a key, Url.Config its
    /// URL) with the system browser after publishing JumpToUrlRequested; shows the refund monitor area.
    /// </summary>
    public class HelpUseCaseController
    {
        private const string NavMenuContent = "Intuit.Ctg.Wte.Service.Help.NavMenuContent";
        private IWorkspace myWorkspace;
        private Panel myView;
        private Label myText;

        public HelpUseCaseController()
        {
            Logger.Instance().Info("Help: controller created");
        }

        /// <summary>Puts the (hidden) refund monitor into its workspace.</summary>
        public void Start(IWorkspace workspace)
        {
            Logger.Instance().Info("Help: start");
            myWorkspace = workspace;
            myView = UseCaseUi.CreateView("Refund Monitor", string.Empty, out myText);
            workspace.ShowWorkspaceControl(myView);
            myView.Visible = false;
        }

        public void Stop()
        {
            Logger.Instance().Info("Help: stop");
            if (myWorkspace != null)
            {
                myWorkspace.ShowWorkspaceControl(null);
                myWorkspace = null;
            }
        }

        public void ShowRefundMonitor(bool show)
        {
            Logger.Instance().Info("Help: refund monitor " + (show ? "shown" : "hidden"));
            if (myView != null)
            {
                TaxReturnUseCaseController taxReturns = TaxReturnUseCaseController.Current;
                string name = taxReturns == null || taxReturns.ActiveTaxReturn == null ? null : taxReturns.ActiveTaxReturn.Name;
                myText.Text = name == null ? "No tax return is open." : "Tax return: " + (name.Length == 0 ? "new, not saved yet" : name);
                myView.Visible = show;
            }
        }

        public void GoToIrsPublications()
        {
            JumpTo("Help menu", "IRS Publications");
        }

        public void GoToTaxTopicVideos()
        {
            JumpTo("Help menu", "Tax Topic Videos");
        }

        public void GoToTurbotaxTips()
        {
            JumpTo("Help menu", "TurboTax Tips");
        }

        public void GoToTroubleshooting()
        {
            JumpTo("Help menu", "Troubleshooting");
        }

        public void GoToFeedbackLoop()
        {
            JumpTo("Help menu", "Send Us Feedback");
        }

        /// <summary>Opens a URL, a Url.Config key, or the destination of a help menu tag.</summary>
        public void GoToURL(string destination)
        {
            JumpTo("Help menu", destination);
        }

        public void InvokeAboutDialog()
        {
            string title = ConfigManager.GetStringUsingXPath(ConfigConst.WntaConfiguration, "Intuit.Ctg.Wte.UseCase.Startup.ProductResources", "//@title", string.Empty);
            Assembly program = Assembly.GetEntryAssembly() ?? typeof(HelpUseCaseController).Assembly;
            Logger.Instance().Info("Help: about dialog");
            UseCaseUi.Alert("About " + title + Environment.NewLine + "Version " + program.GetName().Version, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>Publishes JumpToUrlRequested and hands the URL to the system browser.</summary>
        internal static void JumpTo(string source, string destination)
        {
            string url = ResolveUrl(destination);
            Logger.Instance().Info("Help: jump to " + destination + " from " + source + ": " + (url ?? "no destination configured"));
            if (url == null)
            {
                return;
            }
            ServiceMediator.EventMediator.Publish("Intuit.Ctg.Wte.Kernel.ServiceEvents.JumpToUrlRequested", null, new JumpToUrlEventArgs(source, url));
            try
            {
                Process.Start(url);
            }
            catch (Exception ex)
            {
                Logger.Instance().Error("Help: the browser could not open " + url, ex);
            }
        }

        private static string ResolveUrl(string destination)
        {
            if (string.IsNullOrEmpty(destination))
            {
                return null;
            }
            if (!destination.Contains("://") && !destination.Contains("'"))
            {
                destination = ConfigManager.GetStringUsingXPath(ConfigConst.WntaConfiguration, NavMenuContent, "//Item[@Text='" + destination + "']/@Destination", destination);
            }
            if (destination.Contains("://"))
            {
                return destination;
            }
            string url = ConfigManager.GetString(ConfigConst.ProductUrlConfiguration, destination, string.Empty);
            return url.Length == 0 ? null : url;
        }
    }
}
