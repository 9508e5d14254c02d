// Stand-in for the host's entitlement (licence/purchase) service (not the real library).
using System;
using System.Windows.Forms;
using Intuit.Ctg.Map;
using Intuit.Ctg.Wte.Kernel.Config;

namespace Intuit.Ctg.Wte.Service.Entitlement
{
    /// <summary>Edition and product names.</summary>
    public static class VariantConst
    {
        public enum EditionNames
        {
            None = 0,
            Basic = 1,
            Deluxe = 2,
            Premier = 3,
            HomeAndBusiness = 4
        }

        public enum ProductNames
        {
            TTForm1040 = 0,
            TTForm1120 = 1
        }
    }

    /// <summary>Container of the Audit Defense purchase-flow types.</summary>
    public static class Entitlement
    {
        public class AuditDefense
        {
            public const string PurchaseFlowEvent = "Intuit.Ctg.Wte.Service.Entitlement.Entitlement.AuditDefense.PurchaseFlowEvent";
        }

        /// <summary>Payload of AuditDefense.PurchaseFlowEvent.</summary>
        public class AuditDefensePurchaseFlowEventArgs : EventArgs
        {
            public string PurchasePagesVisited { get; set; }

            public string PaymentMethod { get; set; }
        }
    }

    /// <summary>Per-session facts.</summary>
    public interface IApplicationSessionAttribute
    {
        bool IsFirstLaunchAfterInstallation { get; }
    }

    /// <summary>Something the purchase dialog offers.</summary>
    public abstract class PurchaseItem
    {
    }

    /// <summary>Unlocking the trial (the full product).</summary>
    public class TrialItem : PurchaseItem
    {
        public override string ToString()
        {
            string title = EntitlementPresenter.EditionTitle;
            return "the full version of " + (string.IsNullOrEmpty(title) ? "this product" : title);
        }
    }

    /// <summary>Upgrading to another edition.</summary>
    public class UpgradeItem : PurchaseItem
    {
        public VariantConst.EditionNames TargetUpgrade { get; set; }

        public override string ToString()
        {
            return "an upgrade to " + TargetUpgrade;
        }
    }

    /// <summary>
    /// Licence state. This build sells nothing: IsTrial() answers true unless a test sets IsPaid.
    /// </summary>
    public class EntitlementService : IApplicationSessionAttribute, Intuit.Ctg.Wte.Service.Activation.IProductConfigurationService
    {
        private static readonly EntitlementService myInstance = new EntitlementService();

        /// <summary>
        /// Every exit stores the window's bounds, so a session that starts without them is the first one.
        /// </summary>
        private readonly bool myFirstLaunch = ConfigManager.GetString(ConfigConst.WntaPreferences, "TurboTax.App.MainWindow.SizeWidth", string.Empty).Length == 0;

        public static EntitlementService Instance
        {
            get { return myInstance; }
        }

        /// <summary>Paid state; false in every run of the program. Only tests set it.</summary>
        public bool IsPaid { get; internal set; }

        /// <summary>The edition named by the ProductAttributes "Edition" setting; None when it names no edition.</summary>
        public VariantConst.EditionNames EntitledEdition
        {
            get
            {
                string edition = ConfigManager.GetConfiguration(ConfigConst.ProductAttributes).GetString("Edition", string.Empty);
                VariantConst.EditionNames result;
                return Enum.TryParse(edition, true, out result) ? result : VariantConst.EditionNames.None;
            }
        }

        public bool IsTrial()
        {
            return !IsPaid;
        }

        public bool IsFirstLaunchAfterInstallation
        {
            get { return myFirstLaunch; }
        }

        /// <summary>The activated product: its SKU is the entitled edition.</summary>
        public Intuit.Ctg.Wte.Service.Activation.ProductConfigProperties GetProductConfigProperties()
        {
            return new Intuit.Ctg.Wte.Service.Activation.ProductConfigProperties { productSKU = EntitledEdition.ToString() };
        }

        /// <summary>Refreshes the prices the purchase and upgrade offers show; this build sells nothing, so there are none.</summary>
        public void UpdatePrices()
        {
            Logger.Instance().Info("Entitlement: no prices to update; purchasing is not available in this build");
        }

        /// <summary>Nothing is ever defaulted to Basic here, so no alert shows.</summary>
        public void DefaultToBasicAlert()
        {
            Logger.Instance().Info("Entitlement: edition " + EntitledEdition + " kept; not defaulted to Basic");
        }
    }

    /// <summary>Entitlement dialogs: purchase and order history, both plain messages that buy nothing.</summary>
    public static class EntitlementPresenter
    {
        /// <summary>Product title shared with windows and menus.</summary>
        public static string EditionTitle { get; set; }

        public static void InvokePurchaseDialog(PurchaseItem item)
        {
            Logger.Instance().Info("Entitlement: purchase dialog for " + item + "; nothing bought");
            ServiceAlert.Show("Purchase " + item + ": not available in this build.", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        public static void InvokeOrderHistoryDialog()
        {
            Logger.Instance().Info("Entitlement: order history shown (no orders)");
            ServiceAlert.Show("Order History: no orders. Purchasing is not available in this build.", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
