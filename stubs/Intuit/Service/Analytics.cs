// Stand-in for the host's analytics payloads, activation and EasyStep facts (not the real library).
using System;
using System.Collections.Generic;

namespace Intuit.Ctg.Wte.Service.Analytics
{
    /// <summary>Source of the application details (product, version, package code) for analytics.</summary>
    public static class AnalyticsEventService
    {
        public static Func<Dictionary<string, string>> GetApplicationDetailsHandler { get; set; }
    }

    /// <summary>Common fields of every typed metric.</summary>
    public class ApplicationMetrics
    {
        public string SKU { get; set; }

        public string ProductVersion { get; set; }

        public string MachineId { get; set; }

        public string TaxReturnId { get; set; }

        public string HashedSSN { get; set; }
    }

    public enum AmendReturnActions
    {
        AmendedReturnExisted = 0
    }

    /// <summary>Metric: an amended return opened from an existing file.</summary>
    public class AmendTaxReturn : ApplicationMetrics
    {
        public string Action { get; set; }

        public string ItemName { get; set; }

        public string FormSetID { get; set; }
    }
}

namespace Intuit.Ctg.Wte.Service.Analytics.Help
{
    /// <summary>Metric: the user jumped to an external help URL.</summary>
    public class ExternalHelp : Intuit.Ctg.Wte.Service.Analytics.ApplicationMetrics
    {
        public string Mode { get; set; }

        public string URL { get; set; }
    }
}

namespace Intuit.Ctg.Wte.Service.EasyStep
{
    /// <summary>Facts for metrics: machine id and the primary taxpayer's SSN.</summary>
    public static class EasyStepActions
    {
        /// <summary>The computer's name.</summary>
        public static string MachineId
        {
            get { return Environment.MachineName; }
        }

        /// <summary>Empty: the stand-in return holds no taxpayer data.</summary>
        public static string GetPrimaryTaxPayerSSN()
        {
            return string.Empty;
        }
    }
}

namespace Intuit.Ctg.Wte.Service.Activation
{
    /// <summary>Product activation/configuration.</summary>
    public interface IProductConfigurationService
    {
        ProductConfigProperties GetProductConfigProperties();
    }

    /// <summary>Activated product properties.</summary>
    public class ProductConfigProperties
    {
        public string productSKU;
    }
}
