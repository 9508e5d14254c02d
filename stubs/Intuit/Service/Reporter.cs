// Stand-in for the host's metrics sender and problem reporter (not the real library); nothing goes to a network.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Intuit.Ctg.Map;
using Intuit.Ctg.Wte.Kernel.Config;

namespace Intuit.Ctg.Wte.Service.Reporter
{
    /// <summary>One named metric event with string details.</summary>
    public class MetricsEventContext
    {
        public MetricsEventContext(string eventName)
        {
            EventName = eventName;
            EventDetails = new Dictionary<string, string>();
        }

        public string EventName { get; private set; }

        public Dictionary<string, string> EventDetails { get; set; }

        public bool ForceSend { get; set; }

        public bool SendToSplunk { get; set; }
    }

    /// <summary>Envelope of a typed metric (an ApplicationMetrics payload).</summary>
    public class ImprovedMetricsEventContext
    {
        public ImprovedMetricsEventContext(object eventType)
        {
            EventType = eventType;
        }

        public object EventType { get; private set; }

        public bool ForceSend { get; set; }

        public bool SendToSplunk { get; set; }
    }

    /// <summary>Metrics sender.</summary>
    public interface IMetricsEventService
    {
        Action<MetricsEventContext> DefaultEventDetailsHandler { set; }

        Action<MetricsEventContext> DefaultTaxReturnEventDetailsHandler { set; }

        Action<ImprovedMetricsEventContext> ImprovedMetricsEventHandler { set; }

        bool EnableService { get; }

        void SendMetricsEvent(MetricsEventContext context);

        void SendMetricsEvent(ImprovedMetricsEventContext context);
    }

    /// <summary>
    /// Records each metric it is sent as a line in &lt;ApplicationData&gt;/TurboTax/Logs/metrics.log and in the log.
    /// On while the SendMetricsInfo preference is true or never set.
    /// </summary>
    public class MetricsEventService : IMetricsEventService
    {
        internal const string SendMetricsInfoKey = "Intuit.Ctg.Wte.Service.Reporter.SendMetricsInfo";
        private static readonly MetricsEventService myInstance = new MetricsEventService();
        private readonly object myLock = new object();

        public static IMetricsEventService Instance
        {
            get { return myInstance; }
        }

        public Action<MetricsEventContext> DefaultEventDetailsHandler { get; set; }

        public Action<MetricsEventContext> DefaultTaxReturnEventDetailsHandler { get; set; }

        public Action<ImprovedMetricsEventContext> ImprovedMetricsEventHandler { get; set; }

        public bool EnableService
        {
            get { return SendMetricsInfo(); }
        }

        public void SendMetricsEvent(MetricsEventContext context)
        {
            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
            DefaultEventDetailsHandler?.Invoke(context);
            DefaultTaxReturnEventDetailsHandler?.Invoke(context);
            Record(context.EventName, context.EventDetails);
        }

        public void SendMetricsEvent(ImprovedMetricsEventContext context)
        {
            if (context == null || context.EventType == null)
            {
                throw new ArgumentNullException("context");
            }
            ImprovedMetricsEventHandler?.Invoke(context);
            Dictionary<string, string> details = new Dictionary<string, string>();
            foreach (PropertyInfo property in context.EventType.GetType().GetProperties())
            {
                details[property.Name] = Convert.ToString(property.GetValue(context.EventType, null), CultureInfo.InvariantCulture);
            }
            Record(context.EventType.GetType().Name, details);
        }

        /// <summary>Records the machine's profile (OS, runtime, processors, screen).</summary>
        public void SendSystemProfileMetrics()
        {
            Dictionary<string, string> details = new Dictionary<string, string>();
            details["OSVersion"] = Environment.OSVersion.VersionString;
            details["Is64BitOS"] = Environment.Is64BitOperatingSystem.ToString();
            details["CLRVersion"] = Environment.Version.ToString();
            details["ProcessorCount"] = Environment.ProcessorCount.ToString(CultureInfo.InvariantCulture);
            details["Culture"] = CultureInfo.CurrentCulture.Name;
            Record("SystemProfile", details);
        }

        /// <summary>The SendMetricsInfo preference (true while never set or unreadable).</summary>
        internal static bool SendMetricsInfo()
        {
            try
            {
                return ConfigManager.GetConfiguration(ConfigConst.WntaPreferences).GetBoolean(SendMetricsInfoKey, true);
            }
            catch (Exception ex)
            {
                Logger.Instance().Error("SendMetricsInfo preference unreadable; metrics stay on", ex);
                return true;
            }
        }

        private void Record(string eventName, IDictionary<string, string> details)
        {
            string line = eventName + (details == null ? string.Empty
                : " " + string.Join("; ", details.Select(pair => pair.Key + "=" + pair.Value)));
            if (!EnableService)
            {
                Logger.Instance().Info("Metrics event not recorded (SendMetricsInfo off): " + eventName);
                return;
            }
            Logger.Instance().Info("Metrics event: " + line);
            string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TurboTax", "Logs", "metrics.log");
            lock (myLock)
            {
                try
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    File.AppendAllText(path, DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture)
                        + " " + line + Environment.NewLine, Encoding.UTF8);
                }
                catch (IOException ex)
                {
                    Logger.Instance().Error("metrics.log not written", ex);
                }
                catch (UnauthorizedAccessException ex)
                {
                    Logger.Instance().Error("metrics.log not written", ex);
                }
            }
        }
    }

    /// <summary>
    /// Crash reporter: hooks the unhandled-exception events and writes each report to
    /// &lt;ApplicationData&gt;/TurboTax/Reports/problem-&lt;timestamp&gt;.txt. Nothing is sent.
    /// </summary>
    public class ProblemReporterService
    {
        private static readonly ProblemReporterService myInstance = new ProblemReporterService();

        public static ProblemReporterService Instance
        {
            get { return myInstance; }
        }

        /// <summary>Whether reports would be sent automatically: the SendMetricsInfo preference.</summary>
        public bool AutoSendProblemReport
        {
            get { return MetricsEventService.SendMetricsInfo(); }
        }

        public void Initalize(ThreadExceptionEventHandler threadExceptionHandler, UnhandledExceptionEventHandler unhandledExceptionHandler)
        {
            Application.ThreadException += threadExceptionHandler;
            AppDomain.CurrentDomain.UnhandledException += unhandledExceptionHandler;
            Logger.Instance().Info("Problem reporter: unhandled-exception handlers installed");
        }

        public void ReportException(object sender, Exception exception)
        {
            DateTime now = DateTime.Now;
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TurboTax", "Reports");
            string path = Path.Combine(folder, "problem-" + now.ToString("yyyyMMdd-HHmmss-fff", CultureInfo.InvariantCulture) + ".txt");
            StringBuilder report = new StringBuilder();
            report.AppendLine("Time: " + now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture));
            report.AppendLine("Sender: " + (sender == null ? "(none)" : sender.ToString()));
            report.AppendLine("Exception: " + (exception == null ? "(none)" : exception.GetType().FullName));
            report.AppendLine("Message: " + (exception == null ? string.Empty : exception.Message));
            report.AppendLine("Stack:");
            report.AppendLine(exception == null ? string.Empty : exception.ToString());
            Directory.CreateDirectory(folder);
            File.WriteAllText(path, report.ToString(), Encoding.UTF8);
            Logger.Instance().Error("Problem report written: " + path);
        }
    }
}
