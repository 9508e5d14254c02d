// Stand-in for the vendor framework's runtime switches (not the real library).
namespace Intuit.Ctg.Map.UI
{
    /// <summary>Process-wide UI switches.</summary>
    public static class RuntimeInformation
    {
        /// <summary>When true, WPF-hosted controls are not used; the stand-in logs the switch.</summary>
        public static bool ForceWpfSupportOff
        {
            set { Logger.Instance().Info("Runtime: WPF support forced " + (value ? "off" : "on")); }
        }
    }
}
