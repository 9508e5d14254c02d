// Stand-in for the vendor framework's Windows fallback logger (not the real library).
namespace Intuit.Ctg.LoggerWindows
{
    /// <summary>Fallback logger; writes to the same log file as Intuit.Ctg.Map.Logger.</summary>
    public class WindowsLogger
    {
        private static readonly WindowsLogger myInstance = new WindowsLogger();

        public static WindowsLogger WindowsLoggerInstance
        {
            get { return myInstance; }
        }

        public void Error(string message)
        {
            Intuit.Ctg.Map.Logger.Instance().Error("[WindowsLogger] " + message);
        }
    }
}
