// Stand-in for the vendor framework's metrics payloads (not the real library).
using System;
using System.Collections.Generic;
using Intuit.Ctg.Wte.Service.Analytics;

namespace Intuit.Ctg.Map
{
    /// <summary>A named metric with string properties, published under "Intuit.Ctg.Map.MetricsEvent".</summary>
    public class MetricsAggregatorEventArgs : EventArgs
    {
        public MetricsAggregatorEventArgs(string eventName, Dictionary<string, string> eventDetails)
        {
            EventName = eventName;
            EventDetails = eventDetails ?? new Dictionary<string, string>();
        }

        public string EventName { get; }

        public Dictionary<string, string> EventDetails { get; }

        public bool ForceSend { get; }

        public bool SendToSplunk { get; }
    }

    /// <summary>A typed metric, published under "Intuit.Ctg.Map.ImprovedMetricsEvent".</summary>
    public class ImprovedMetricsAggregatorEventArgs : EventArgs
    {
        public ImprovedMetricsAggregatorEventArgs(ApplicationMetrics eventType)
        {
            EventType = eventType;
        }

        public ApplicationMetrics EventType { get; }

        public bool ForceSend { get; }

        public bool SendToSplunk { get; }
    }

    /// <summary>Payload of "Intuit.Ctg.Wte.Kernel.ServiceEvents.JumpToUrlRequested".</summary>
    public class JumpToUrlEventArgs : EventArgs
    {
        public JumpToUrlEventArgs(object source, string destinationUrl)
        {
            Source = source;
            DestinationUrl = destinationUrl;
        }

        /// <summary>Where the jump came from.</summary>
        public object Source { get; }

        public string DestinationUrl { get; }
    }
}
