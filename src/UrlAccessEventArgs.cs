using System;
using System.Collections.Generic;

namespace TurboTax
{
    /// <summary>
    /// UrlAccessEventArgs
    /// </summary>
    public class UrlAccessEventArgs : EventArgs
    {
        /// <summary>
        /// name of event
        /// </summary>
        public string EventName;

        /// <summary>
        /// properties of event
        /// </summary>
        public IDictionary<string, string> Properties;

        /// <summary>
        /// UrlAccessEventArgs constructor
        /// </summary>
        public UrlAccessEventArgs(string name, IDictionary<string, string> properties)
        {
            this.EventName = name;
            this.Properties = properties;
        }
    }
}
