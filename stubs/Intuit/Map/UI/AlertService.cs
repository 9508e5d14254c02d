// Stand-in for the vendor framework's alert service (not the real library).
using System.Windows.Forms;

namespace Intuit.Ctg.Map.UI
{
    /// <summary>Shows alerts modally and returns the button pressed.</summary>
    public class AlertService
    {
        private static readonly AlertService myInstance = new AlertService();

        private AlertService()
        {
        }

        public static AlertService Instance
        {
            get { return myInstance; }
        }

        /// <summary>Shows the alert in an AlertDialog; the answer is also written to args.Result.</summary>
        public DialogResult Show(AlertEventArgs args)
        {
            Logger.Instance().Info("Alert shown: " + args.Prompt);
            using (AlertDialog dialog = new AlertDialog(args))
            {
                return dialog.ShowDialog();
            }
        }
    }
}
