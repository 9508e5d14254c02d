// Stand-in for the vendor foundation library's log manager (not the real library).
using System.Collections.Generic;
using System.Text;
using Intuit.Ctg.Map;

namespace Intuit.Spc.Foundations.Primary.Logging
{
    /// <summary>Context values (e.g. "versionStamp") shown in the log header.</summary>
    public static class SpcfLogManager
    {
        private static readonly Dictionary<string, string> myContext = new Dictionary<string, string>();

        /// <summary>Stores a context value and logs it.</summary>
        public static void PutContext(string key, string value)
        {
            lock (myContext)
            {
                myContext[key] = value;
            }
            Logger.Instance().Info("Log context " + key + "=" + value);
        }

        /// <summary>The stored context as " key=value ..." (empty when none).</summary>
        internal static string DescribeContext()
        {
            StringBuilder text = new StringBuilder();
            lock (myContext)
            {
                foreach (KeyValuePair<string, string> pair in myContext)
                {
                    text.Append(' ').Append(pair.Key).Append('=').Append(pair.Value);
                }
            }
            return text.ToString();
        }
    }
}
