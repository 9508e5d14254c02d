// Stand-in for the vendor framework's WPF dialog proxy (not the real library).
using Intuit.Ctg.Wte.Service.Reporter;

namespace Intuit.Ctg.Map.UI.Wpf
{
    /// <summary>Lets a WPF dialog be shown through the DialogPrompt command; ShowModal answers a boxed bool.</summary>
    public class WpfDialogPromptProxy : IDialogPrompt
    {
        private readonly TaxReturnRecoveryDialog myDialog;

        public WpfDialogPromptProxy(TaxReturnRecoveryDialog dialog)
        {
            myDialog = dialog;
        }

        public object ShowModal()
        {
            return myDialog.ShowDialog();
        }
    }
}
