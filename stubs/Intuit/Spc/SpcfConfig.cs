// Stand-in for the vendor foundation library's configuration interfaces (not the real library).
using System;

namespace Intuit.Spc.Foundations.Primary.Config
{
    /// <summary>Read-only view of a configuration: getters answer the default for a missing key.</summary>
    public interface ISpcfImmutableConfiguration
    {
        bool GetBoolean(string key, bool defaultValue);

        int GetInteger(string key, int defaultValue);

        /// <summary>The value, or null when the key is missing.</summary>
        string GetString(string key);

        string GetString(string key, string defaultValue);
    }

    /// <summary>Configuration whose values can be changed in memory (stored by ConfigManager.StoreConfiguration).</summary>
    public interface ISpcfConfiguration : ISpcfImmutableConfiguration
    {
        void SetBoolean(string key, bool value);

        void SetInteger(string key, int value);

        void SetString(string key, string value);
    }

    /// <summary>A stored configuration value cannot be read as the asked type.</summary>
    public class SpcfConfigInvalidException : Exception
    {
        public SpcfConfigInvalidException(string message)
            : base(message)
        {
        }
    }
}
