// Stand-in for the vendor framework's use-case command handler delegate (not the real library).
using System;

namespace Intuit.Ctg.Wte.UseCase
{
    /// <summary>Answers a command published on a CommandMediator; null means "not handled / no objection".</summary>
    public delegate object CommandHandler(object sender, EventArgs args);
}
