// Stand-in for the vendor framework's command-target interface (not the real library).
using System;

namespace Intuit.Ctg.Map.Mediator
{
    /// <summary>Answers and executes named menu commands ("Intuit.Ctg.Map.Mediator.Commands.*").</summary>
    public interface ICommandTarget
    {
        bool CanExecute(string messageKey, EventArgs args);

        bool Execute(string messageKey, EventArgs args);
    }
}
