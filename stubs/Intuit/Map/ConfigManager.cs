// Stand-in for the vendor framework's configuration manager (not the real library).
using System;
using System.IO;
using Intuit.Ctg.Map.Base.Config;
using Intuit.Ctg.Wte.Kernel.Config;
using Intuit.Spc.Foundations.Primary.Config;

namespace Intuit.Ctg.Map
{
    /// <summary>
    /// Reads and stores the XML configuration files: preferences in
    /// &lt;ApplicationData&gt;/TurboTax/WntaPreferences.xml, product configurations in
    /// &lt;start folder&gt;/Config/&lt;Name&gt;.xml, ProductUrlConfiguration in &lt;start folder&gt;/Url.Config.
    /// </summary>
    public class ConfigManager
    {
        private static readonly ConfigManager myInstance = new ConfigManager();

        private ConfigManager()
        {
        }

        public static ConfigManager Instance
        {
            get { return myInstance; }
        }

        /// <summary>Name of the &lt;Section&gt; holding the general settings of a configuration.</summary>
        public static string ConfigSettingsKey
        {
            get { return "Intuit.Ctg.Map.ConfigSettings"; }
        }

        /// <summary>A new configuration object read from the named store (empty when its file is missing).</summary>
        public static IBaseConfiguration GetConfiguration(string configName)
        {
            return Configuration.Load(PathOf(configName));
        }

        /// <summary>The value of a key in the named store, or the default.</summary>
        public static string GetString(string configName, string key, string defaultValue)
        {
            return GetConfiguration(configName).GetString(key, defaultValue);
        }

        /// <summary>Runs the XPath on the named &lt;Section&gt; of the store; the default when nothing matches.</summary>
        public static string GetStringUsingXPath(string configName, string sectionName, string xpath, string defaultValue)
        {
            return Configuration.Load(PathOf(configName)).GetSectionValue(sectionName, xpath, defaultValue);
        }

        /// <summary>Sets a boolean in the named store and writes the store to its file.</summary>
        public static void SetBoolean(string configName, string key, bool value)
        {
            IBaseConfiguration configuration = GetConfiguration(configName);
            configuration.SetBoolean(key, value);
            Instance.StoreConfiguration(configName, configuration);
        }

        /// <summary>Writes the configuration to the file of the named store.</summary>
        /// <exception cref="ProviderUpdateException">The file cannot be written.</exception>
        public void StoreConfiguration(string configName, ISpcfConfiguration configuration)
        {
            Configuration own = configuration as Configuration;
            if (own == null)
            {
                throw new ArgumentException("Not a configuration read by ConfigManager.", "configuration");
            }
            own.Save(PathOf(configName));
        }

        private static string PathOf(string configName)
        {
            string start = AppDomain.CurrentDomain.BaseDirectory;
            if (configName == ConfigConst.WntaPreferences)
            {
                return Path.Combine(
                    Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TurboTax"),
                    ConfigConst.WntaPreferences + ".xml");
            }
            if (configName == ConfigConst.ProductUrlConfiguration)
            {
                return Path.Combine(start, "Url.Config");
            }
            return Path.Combine(Path.Combine(start, "Config"), configName + ".xml");
        }
    }
}
