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
            bool flag = false;
            // A missing controller is not an error here: the command is simply reported as
            // unavailable.
            if (this.myController != null)
                flag = this.myController.CanExecute(messageKey, args);
            return flag;
        }

        public bool Execute(string messageKey, System.EventArgs args)
        {
            bool flag = false;
            if (this.myController != null)
                flag = this.myController.Execute(messageKey, args);
            return flag;
        }
    }
}
