// Stand-in for the vendor framework's service-layer message buses (not the real library).
using Intuit.Ctg.Map.Mediator;

namespace Intuit.Ctg.Wte.Kernel
{
    /// <summary>The service layer's command and event buses (separate from UseCaseMeditor's).</summary>
    public static class ServiceMediator
    {
        private static readonly CommandMediator myCommandMediator = new CommandMediator("Service");
        private static readonly EventMediator myEventMediator = new EventMediator("Service");

        public static CommandMediator CommandMediator
        {
            get { return myCommandMediator; }
        }

        public static EventMediator EventMediator
        {
            get { return myEventMediator; }
        }
    }
}
