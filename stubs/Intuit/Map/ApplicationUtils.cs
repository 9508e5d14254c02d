// Stand-in for the vendor framework's application helpers (not the real library).
using System.Collections.Generic;
using Intuit.Ctg.Wte.UseCase;

namespace Intuit.Ctg.Map
{
    public static class ApplicationUtils
    {
        /// <summary>Publishes a "MenuItemClicked" metric with the given properties on the use-case event bus.</summary>
        public static void SendMenuItemClickedMetrics(Dictionary<string, string> properties)
        {
            UseCaseMeditor.EventMediator.Publish("Intuit.Ctg.Map.MetricsEvent", null,
                new MetricsAggregatorEventArgs("MenuItemClicked", properties));
        }
    }
}
