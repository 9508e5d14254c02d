// Stand-in for the vendor framework's use-case message buses (not the real library).
using Intuit.Ctg.Map.Mediator;

namespace Intuit.Ctg.Wte.UseCase
{
    /// <summary>The use-case layer's command and event buses (name as the callers spell it).</summary>
    public static class UseCaseMeditor
    {
        private static readonly CommandMediator myCommandMediator = new CommandMediator("UseCase");
        private static readonly EventMediator myEventMediator = new EventMediator("UseCase");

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
