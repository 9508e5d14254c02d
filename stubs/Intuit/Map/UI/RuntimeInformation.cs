// Stand-in for the vendor framework's runtime switches (not the real library).
namespace Intuit.Ctg.Map.UI
{
    /// <summary>Process-wide UI switches.</summary>
    public static class RuntimeInformation
    {
        /// <summary>When true, WPF-hosted controls are not used.</summary>
        public static bool ForceWpfSupportOff { get; set; }
    }
}
