// Stand-in for the host's electronic delivery (updates and state downloads) service (not the real library); nothing is downloaded.
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Intuit.Ctg.Map;
using Intuit.Ctg.Wte.Kernel;
using Intuit.Ctg.Wte.Service.TaxDataModel;

namespace Intuit.Ctg.Wte.Service.Delivery
{
    /// <summary>A state-purchase request.</summary>
    public class StateFulfillEventArgs : EventArgs
    {
    }

    /// <summary>E-store SKU codes mapped to delivery component names and display names.</summary>
    public static class eStoreMapping
    {
        private static readonly Dictionary<string, string> myMap = new Dictionary<string, string>
        {
            { "S2008CA100", "CA100" }, { "S2008CA100S", "CA100S" }, { "S2008CA565", "CA565" },
            { "S2008CA541", "CA541" }, { "S2008CA568", "CA568" }, { "S2008ZCA", "ZCA" }
        };

        private static readonly Dictionary<string, string> myDisplayNames = new Dictionary<string, string>
        {
            { "S2008CA100", "California Form 100 (Corporation)" }, { "S2008CA100S", "California Form 100S (S Corporation)" },
            { "S2008CA565", "California Form 565 (Partnership)" }, { "S2008CA541", "California Form 541 (Fiduciary)" },
            { "S2008CA568", "California Form 568 (LLC)" }, { "S2008ZCA", "California" }
        };

        public static Dictionary<string, string> eDeliveryMap
        {
            get { return myMap; }
        }

        public static Dictionary<string, string> eDeliveryDisplayNameMap
        {
            get { return myDisplayNames; }
        }
    }

    /// <summary>
    /// Updater: shows what was asked (there is no update server in this build), keeps the queued components
    /// and the states recorded as installed, and publishes StateInstalled for a new state.
    /// </summary>
    public class eDelivery
    {
        private const string NoServer = "There is no update server in this build; nothing was downloaded.";
        private static readonly eDelivery myInstance = new eDelivery();
        private readonly List<string> myQueued = new List<string>();
        private readonly List<string> myInstalled = new List<string>();

        public static eDelivery Instance
        {
            get { return myInstance; }
        }

        /// <summary>Queues a component for the next update check.</summary>
        public void AddComponent(string name, string displayName)
        {
            Logger.Instance().Info("eDelivery: component queued " + name + " (" + displayName + ")");
            myQueued.Add(displayName ?? name);
        }

        /// <summary>Check for Updates: reports the queued components and clears the queue.</summary>
        public void ManualUpdate(IWin32Window owner)
        {
            string text = "Check for Updates: " + NoServer;
            if (myQueued.Count > 0)
            {
                text += Environment.NewLine + "Requested: " + string.Join(", ", myQueued);
                myQueued.Clear();
            }
            ServiceAlert.Show(text, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void Preferences(IWin32Window owner)
        {
            ServiceAlert.Show("Updater Preferences: updates are checked only when you choose Check for Updates. " + NoServer,
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public void ViewUpdateHistory(IWin32Window owner)
        {
            ServiceAlert.Show("Installed Updates: " + (myInstalled.Count == 0 ? "none" : string.Join(", ", myInstalled)) + ".",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>Download State: records the state as installed and publishes StateInstalled.</summary>
        public void AddState(IWin32Window owner, string state, string displayName)
        {
            Logger.Instance().Info("eDelivery: state requested " + state + " (" + displayName + ")");
            ServiceAlert.Show("Download State: " + displayName + " (" + state + "). " + NoServer + " The state is recorded as installed.",
                MessageBoxButtons.OK, MessageBoxIcon.Information);
            if (TaxDataModelService.Instance.AddInstalledState(state))
            {
                myInstalled.Add(displayName);
                ServiceMediator.EventMediator.Publish(TaxReturnStatesConsts.StateInstalled, this, EventArgs.Empty);
            }
        }
    }
}
