using System;
using Intuit.Ctg.Map;
using Intuit.Ctg.Wte.Kernel;
using Intuit.Ctg.Wte.Service.Analytics.Help;

namespace TurboTax
{
    /// <summary>
    /// Sends metrics when an URL is jumped to.
    /// </summary>
    public class UrlAccessInfoAggregator
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public UrlAccessInfoAggregator()
        {
            ServiceMediator.EventMediator.Subscribe("Intuit.Ctg.Wte.Kernel.ServiceEvents.JumpToUrlRequested", OnJumpToUrlRequested);
        }

        /// <summary>
        /// Method that is called when a JumpToUrlRequested event is sent
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="ea"> JumpToUrlEventArgs event args </param>
        private void OnJumpToUrlRequested(object sender, EventArgs ea)
        {
            if (!(ea is JumpToUrlEventArgs urlArgs))
            {
                return;
            }

            SendJumpURLMetrics(urlArgs);
        }

        /// <summary>
        /// Sends metrics for jumping to an URL.
        /// </summary>
        /// <param name="args">URL args</param>
        private void SendJumpURLMetrics(JumpToUrlEventArgs args)
        {
            ExternalHelp help = new ExternalHelp()
            {
                Mode = args.Source.ToString(),
                URL = args.DestinationUrl
            };

            ExternalHelp externalHelp = help;

            // Fire event to mediator
            ServiceMediator.EventMediator.Publish(
                    "Intuit.Ctg.Map.ImprovedMetricsEvent",
                    this,
                    new ImprovedMetricsAggregatorEventArgs(externalHelp));
        }
    }
}
