// Stand-in for the vendor framework's base configuration interfaces and exceptions (not the real library).
using System;
using Intuit.Spc.Foundations.Primary.Config;

namespace Intuit.Ctg.Map.Base.Config
{
    /// <summary>Read-only configuration (members inherited, so calls are never ambiguous).</summary>
    public interface IBaseImmutableConfiguration : ISpcfImmutableConfiguration
    {
    }

    /// <summary>Changeable configuration (members inherited).</summary>
    public interface IBaseConfiguration : IBaseImmutableConfiguration, ISpcfConfiguration
    {
    }

    /// <summary>A configuration value is invalid; caught as this or as SpcfConfigInvalidException.</summary>
    public class ConfigInvalidException : SpcfConfigInvalidException
    {
        public ConfigInvalidException(string message)
            : base(message)
        {
        }
    }

    /// <summary>A configuration could not be written to its file.</summary>
    public class ProviderUpdateException : Exception
    {
        public ProviderUpdateException(string message, Exception inner)
            : base(message, inner)
        {
        }
    }
}
