// Stand-in for the vendor framework's application logger (not the real library).
using System;
using System.Globalization;
using System.IO;
using System.Text;
using Intuit.Spc.Foundations.Primary.Logging;

namespace Intuit.Ctg.Map
{
    /// <summary>
    /// Application log: appends lines "yyyy-MM-dd HH:mm:ss.fff LEVEL message" to
    /// &lt;ApplicationData&gt;/TurboTax/Logs/TurboTax.log. Trace and Debug are off unless the
    /// environment variable TURBOTAX_LOG_LEVEL is "Trace" or "Debug".
    /// </summary>
    public class Logger
    {
        private static readonly Logger myInstance = new Logger();
        private readonly object myLock = new object();
        private readonly bool myTraceEnabled;
        private readonly bool myDebugEnabled;
        private bool myHeaderWritten;

        private Logger()
        {
            string level = Environment.GetEnvironmentVariable("TURBOTAX_LOG_LEVEL") ?? string.Empty;
            myTraceEnabled = string.Equals(level, "Trace", StringComparison.OrdinalIgnoreCase);
            myDebugEnabled = myTraceEnabled || string.Equals(level, "Debug", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>The log file, in the per-user folder as it is when a line is written.</summary>
        private static string LogFilePath
        {
            get { return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "TurboTax", "Logs", "TurboTax.log"); }
        }

        /// <summary>The one logger of the process.</summary>
        public static Logger Instance()
        {
            return myInstance;
        }

        public bool IsTraceEnabled()
        {
            return myTraceEnabled;
        }

        public bool IsDebugEnabled()
        {
            return myDebugEnabled;
        }

        public bool IsInfoEnabled()
        {
            return true;
        }

        public void Trace(string message)
        {
            if (myTraceEnabled)
            {
                Write("TRACE", message);
            }
        }

        public void Debug(string message)
        {
            if (myDebugEnabled)
            {
                Write("DEBUG", message);
            }
        }

        public void Info(string message)
        {
            Write("INFO", message);
        }

        public void Info(Exception ex)
        {
            Write("INFO", Describe(ex));
        }

        public void Info(string message, Exception ex)
        {
            Write("INFO", message + " " + Describe(ex));
        }

        public void Warn(string message, Exception ex)
        {
            Write("WARN", message + " " + Describe(ex));
        }

        public void Error(string message)
        {
            Write("ERROR", message);
        }

        public void Error(Exception ex)
        {
            Write("ERROR", Describe(ex));
        }

        public void Error(string message, Exception ex)
        {
            Write("ERROR", message + " " + Describe(ex));
        }

        public void Fatal(string message)
        {
            Write("FATAL", message);
        }

        public void Fatal(Exception ex)
        {
            Write("FATAL", Describe(ex));
        }

        private static string Describe(Exception ex)
        {
            return ex == null ? "(no exception)" : ex.ToString();
        }

        private void Write(string level, string message)
        {
            lock (myLock)
            {
                try
                {
                    string path = LogFilePath;
                    Directory.CreateDirectory(Path.GetDirectoryName(path));
                    using (StreamWriter writer = new StreamWriter(path, true, new UTF8Encoding(false)))
                    {
                        if (!myHeaderWritten)
                        {
                            myHeaderWritten = true;
                            writer.WriteLine(Line("INFO", "---- log opened, pid " + System.Diagnostics.Process.GetCurrentProcess().Id
                                + SpcfLogManager.DescribeContext()));
                        }
                        writer.WriteLine(Line(level, message));
                    }
                }
                catch (IOException)
                {
                    // A log that cannot be written must not stop the program.
                }
                catch (UnauthorizedAccessException)
                {
                }
            }
        }

        private static string Line(string level, string message)
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff", CultureInfo.InvariantCulture) + " " + level + " " + message;
        }
    }
}
