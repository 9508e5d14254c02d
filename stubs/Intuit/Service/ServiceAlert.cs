// Stand-in helper for the host services' message boxes (not the real library).
using System.Windows.Forms;
using Intuit.Ctg.Map;
using Intuit.Ctg.Map.UI;
using Intuit.Ctg.Wte.Kernel;

namespace Intuit.Ctg.Wte.Service
{
    /// <summary>Shows a service's message through the AlertPrompt command (the main form's handler), else AlertService.</summary>
    internal static class ServiceAlert
    {
        internal static DialogResult Show(string prompt, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Logger.Instance().Info("Service prompt: " + prompt.Replace(System.Environment.NewLine, " | "));
            AlertEventArgs args = new AlertEventArgs(prompt, buttons, icon);
            AlertEventArgs answered = ServiceMediator.CommandMediator.Publish(
                "Intuit.Ctg.Wte.Kernel.ServiceCommands.AlertPrompt", null, args) as AlertEventArgs;
            DialogResult result = answered != null ? answered.Result : AlertService.Instance.Show(args);
            Logger.Instance().Info("Service prompt answered: " + result);
            return result;
        }
    }
}
