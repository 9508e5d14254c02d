// Stand-in for the vendor framework's alert request (not the real library).
using System;
using System.Windows.Forms;

namespace Intuit.Ctg.Map.UI
{
    /// <summary>A message-box request; the answer is written to Result.</summary>
    public class AlertEventArgs : EventArgs
    {
        public AlertEventArgs(string prompt)
            : this(prompt, MessageBoxButtons.OK, MessageBoxIcon.None, MessageBoxDefaultButton.Button1)
        {
        }

        public AlertEventArgs(string prompt, MessageBoxButtons buttons, MessageBoxIcon icon)
            : this(prompt, buttons, icon, MessageBoxDefaultButton.Button1)
        {
        }

        public AlertEventArgs(string prompt, MessageBoxButtons buttons, MessageBoxIcon icon, MessageBoxDefaultButton defaultButton)
        {
            Prompt = prompt;
            Buttons = buttons;
            Icon = icon;
            DefaultButton = defaultButton;
            Result = DialogResult.None;
        }

        public string Prompt { get; set; }

        public string Caption { get; set; }

        public MessageBoxButtons Buttons { get; set; }

        public MessageBoxIcon Icon { get; set; }

        public MessageBoxDefaultButton DefaultButton { get; set; }

        /// <summary>Error number of the older product shown with the prompt (0 = none).</summary>
        public int LegacyError { get; set; }

        public DialogResult Result { get; set; }
    }
}
