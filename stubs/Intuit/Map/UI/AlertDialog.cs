// Stand-in for the vendor framework's alert dialog (not the real library).
using System.Drawing;
using System.Windows.Forms;

namespace Intuit.Ctg.Map.UI
{
    /// <summary>A modal message box built from an AlertEventArgs; the button pressed is written to its Result.</summary>
    public class AlertDialog : Form
    {
        private readonly AlertEventArgs myArgs;

        public AlertDialog(AlertEventArgs args)
        {
            myArgs = args;
            Text = args.Caption ?? string.Empty;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterScreen;
            MaximizeBox = false;
            MinimizeBox = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
            Padding = new Padding(12);

            TableLayoutPanel layout = new TableLayoutPanel { AutoSize = true, ColumnCount = 2, RowCount = 2 };
            Icon icon = IconFor(args.Icon);
            if (icon != null)
            {
                layout.Controls.Add(new PictureBox { Image = icon.ToBitmap(), SizeMode = PictureBoxSizeMode.AutoSize, Margin = new Padding(0, 0, 12, 0) }, 0, 0);
            }
            string prompt = args.Prompt ?? string.Empty;
            if (args.LegacyError != 0)
            {
                prompt += "\n\n(" + args.LegacyError + ")";
            }
            layout.Controls.Add(new Label { Text = prompt, AutoSize = true, MaximumSize = new Size(480, 0) }, 1, 0);

            FlowLayoutPanel buttons = new FlowLayoutPanel { AutoSize = true, FlowDirection = FlowDirection.RightToLeft, Dock = DockStyle.Fill, Margin = new Padding(0, 12, 0, 0) };
            DialogResult[] results = ResultsFor(args.Buttons);
            for (int i = results.Length - 1; i >= 0; i--)
            {
                Button button = new Button { Text = results[i].ToString(), DialogResult = results[i] };
                buttons.Controls.Add(button);
                if (i == (int)args.DefaultButton / 0x100 || (i == 0 && AcceptButton == null))
                {
                    AcceptButton = button;
                }
                if (results[i] == DialogResult.Cancel || (results[i] == DialogResult.No && CancelButton == null) || results.Length == 1)
                {
                    CancelButton = button;
                }
            }
            layout.Controls.Add(buttons, 0, 1);
            layout.SetColumnSpan(buttons, 2);
            Controls.Add(layout);
        }

        protected override void OnShown(System.EventArgs e)
        {
            base.OnShown(e);
            ((Button)AcceptButton).Focus();
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            myArgs.Result = DialogResult;
            Logger.Instance().Info("Alert '" + myArgs.Prompt + "' answered " + DialogResult);
            base.OnFormClosed(e);
        }

        private static DialogResult[] ResultsFor(MessageBoxButtons buttons)
        {
            switch (buttons)
            {
                case MessageBoxButtons.OKCancel:
                    return new[] { DialogResult.OK, DialogResult.Cancel };
                case MessageBoxButtons.AbortRetryIgnore:
                    return new[] { DialogResult.Abort, DialogResult.Retry, DialogResult.Ignore };
                case MessageBoxButtons.YesNoCancel:
                    return new[] { DialogResult.Yes, DialogResult.No, DialogResult.Cancel };
                case MessageBoxButtons.YesNo:
                    return new[] { DialogResult.Yes, DialogResult.No };
                case MessageBoxButtons.RetryCancel:
                    return new[] { DialogResult.Retry, DialogResult.Cancel };
                default:
                    return new[] { DialogResult.OK };
            }
        }

        private static Icon IconFor(MessageBoxIcon icon)
        {
            switch (icon)
            {
                case MessageBoxIcon.Error:
                    return SystemIcons.Error;
                case MessageBoxIcon.Question:
                    return SystemIcons.Question;
                case MessageBoxIcon.Warning:
                    return SystemIcons.Warning;
                case MessageBoxIcon.Information:
                    return SystemIcons.Information;
                default:
                    return null;
            }
        }
    }
}
