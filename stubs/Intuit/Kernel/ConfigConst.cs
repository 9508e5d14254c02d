// Stand-in for the vendor framework's configuration-store names (not the real library).
namespace Intuit.Ctg.Wte.Kernel.Config
{
    /// <summary>Names of the configuration stores; each value is the file name without ".xml" under Config/.</summary>
    public static class ConfigConst
    {
        public const string WntaPreferences = "WntaPreferences";
        public const string WntaConfiguration = "WntaConfiguration";
        public const string ProductAttributes = "ProductAttributes";
        public const string ProductEntitlementAttributes = "ProductEntitlementAttributes";
        public const string UrlLookup = "UrlLookup";

        /// <summary>Read from Url.Config in the start folder.</summary>
        public const string ProductUrlConfiguration = "ProductUrlConfiguration";
    }
}
