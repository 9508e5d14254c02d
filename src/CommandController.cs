/*
 * Forwards command checks and execution to whichever handler is set as CurrentController, and
 * answers false to both while none is set, so the target can be swapped at run time.
 */
using Intuit.Ctg.Map.Mediator;

namespace TurboTax
{
    public class CommandController : ICommandTarget
    {
        private ICommandTarget myController;

        public ICommandTarget CurrentController
        {
            get => this.myController;
            set => this.myController = value;
        }

        public bool CanExecute(string messageKey, System.EventArgs args)
        {
            bool canExecute = false;
            // A missing controller is not an error here: the command is simply reported as
            // unavailable.
            if (this.myController != null)
                canExecute = this.myController.CanExecute(messageKey, args);
            return canExecute;
        }

        public bool Execute(string messageKey, System.EventArgs args)
        {
            bool executed = false;
            if (this.myController != null)
                executed = this.myController.Execute(messageKey, args);
            return executed;
        }
    }
}
