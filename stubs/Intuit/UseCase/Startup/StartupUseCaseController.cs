// Stand-in for the host's start-up use-case controller (not the real library).
using System;
using System.Linq;
using Intuit.Ctg.Map;
using Intuit.Ctg.Map.Factory;
using Intuit.Ctg.Wte.Service.Activation;
using Intuit.Ctg.Wte.Service.Delivery;
using Intuit.Ctg.Wte.Service.Entitlement;
using Intuit.Ctg.Wte.Service.Print;

namespace Intuit.Ctg.Wte.UseCase.Startup
{
    /// <summary>Start-up callback that builds the main window.</summary>
    public delegate void StartupHandler(StartupUseCaseController sender, StartupEventArgs args);

    /// <summary>Argument of the start-up callback.</summary>
    public class StartupEventArgs : EventArgs
    {
    }

    /// <summary>Runs the start-up sequence (no splash screen here) and offers state downloads.</summary>
    public class StartupUseCaseController
    {
        private static readonly string[][] myStates =
        {
            new[] { "AZ", "Arizona" }, new[] { "CA", "California" }, new[] { "GA", "Georgia" }, new[] { "IL", "Illinois" },
            new[] { "MA", "Massachusetts" }, new[] { "NJ", "New Jersey" }, new[] { "NY", "New York" }, new[] { "PA", "Pennsylvania" },
            new[] { "VA", "Virginia" }
        };

        public StartupUseCaseController()
        {
            Logger.Instance().Info("Startup: controller created");
        }

        /// <summary>Calls the callback at once, on the calling thread.</summary>
        public void Run(StartupHandler initialize)
        {
            Logger.Instance().Info("Startup: run");
            Ioc.Register<IApplicationSessionAttribute>(EntitlementService.Instance);
            Ioc.Register<IProductConfigurationService>(EntitlementService.Instance);
            Ioc.Register<IPdfPrintService>(new PdfPrintService());
            initialize(this, new StartupEventArgs());
            Logger.Instance().Info("Startup: main window initialized");
        }

        public void Stop()
        {
            Logger.Instance().Info("Startup: stop (main window shown)");
        }

        /// <summary>Lets the user choose a state and hands it to the delivery service.</summary>
        public void DownloadStates()
        {
            Logger.Instance().Info("Startup: download states");
            string choice = UseCaseUi.Choose("Download State", myStates.Select(s => s[1] + " (" + s[0] + ")"));
            string[] state = myStates.FirstOrDefault(s => choice == s[1] + " (" + s[0] + ")");
            if (state != null)
            {
                eDelivery.Instance.AddState(null, state[0], state[1]);
            }
        }
    }
}
