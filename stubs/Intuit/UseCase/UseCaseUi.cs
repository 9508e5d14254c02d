// Stand-in helpers for the host's use-case placeholder views and prompts (not the real library).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using Intuit.Ctg.Map;
using Intuit.Ctg.Map.UI;

namespace Intuit.Ctg.Wte.UseCase
{
    /// <summary>Plain placeholder views, prompts and help jumps shared by the use-case stand-ins.</summary>
    internal static class UseCaseUi
    {
        /// <summary>Prefix of the routed command keys ("Intuit.Ctg.Map.Mediator.Commands.EditCopy", ...).</summary>
        internal const string CommandPrefix = "Intuit.Ctg.Map.Mediator.Commands.";

        /// <summary>The routed command's short name ("EditCopy" for "Intuit.Ctg.Map.Mediator.Commands.EditCopy").</summary>
        internal static string CommandName(string messageKey)
        {
            return messageKey != null && messageKey.StartsWith(CommandPrefix, StringComparison.Ordinal)
                ? messageKey.Substring(CommandPrefix.Length) : messageKey;
        }

        /// <summary>A panel with a bold title line naming the view and a line of text under it.</summary>
        internal static Panel CreateView(string title, string text, out Label textLabel)
        {
            Panel view = new Panel { Name = title, BackColor = SystemColors.Window, Padding = new Padding(12) };
            textLabel = new Label { Text = text, Dock = DockStyle.Top, AutoSize = false, Height = 40 };
            Label titleLabel = new Label
            {
                Text = title,
                Dock = DockStyle.Top,
                Height = 32,
                Font = new Font(SystemFonts.DefaultFont.FontFamily, 14f, FontStyle.Bold)
            };
            view.Controls.Add(textLabel);
            view.Controls.Add(titleLabel);
            return view;
        }

        /// <summary>A button docked in a flow of buttons.</summary>
        internal static Button AddButton(Control parent, string text, EventHandler click)
        {
            Button button = new Button { Text = text, AutoSize = true };
            button.Click += click;
            parent.Controls.Add(button);
            return button;
        }

        /// <summary>Asks for a password in a small modal dialog under the prompt; null when cancelled. Tests may replace it.</summary>
        internal static Func<string, string> AskPassword = prompt =>
        {
            using (Form dialog = new Form { Text = "Tax Return Password", Width = 360, Height = 140, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false })
            {
                TextBox box = new TextBox { Dock = DockStyle.Top, UseSystemPasswordChar = true };
                FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
                dialog.CancelButton = AddButton(buttons, "Cancel", delegate { dialog.DialogResult = DialogResult.Cancel; });
                dialog.AcceptButton = AddButton(buttons, "OK", delegate { dialog.DialogResult = DialogResult.OK; });
                dialog.Controls.Add(box);
                dialog.Controls.Add(new Label { Text = prompt, Dock = DockStyle.Top, Height = 24 });
                dialog.Controls.Add(buttons);
                return dialog.ShowDialog() == DialogResult.OK ? box.Text : null;
            }
        };

        /// <summary>Shows a message through the AlertPrompt command (the main form answers), else AlertService.</summary>
        internal static DialogResult Alert(string prompt, MessageBoxButtons buttons, MessageBoxIcon icon)
        {
            Logger.Instance().Info("Use case prompt: " + prompt.Replace(Environment.NewLine, " | "));
            AlertEventArgs args = new AlertEventArgs(prompt, buttons, icon);
            AlertEventArgs answered = UseCaseMeditor.CommandMediator.Publish("Intuit.Ctg.Wte.UseCase.Commands.AlertPrompt", null, args) as AlertEventArgs;
            return answered != null ? answered.Result : AlertService.Instance.Show(args);
        }

        /// <summary>A small modal list to choose from; null when cancelled or empty.</summary>
        internal static string Choose(string title, IEnumerable<string> items)
        {
            using (Form dialog = new Form { Text = title, Width = 360, Height = 300, StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false })
            {
                ListBox list = new ListBox { Dock = DockStyle.Fill };
                foreach (string item in items)
                {
                    list.Items.Add(item);
                }
                if (list.Items.Count == 0)
                {
                    Logger.Instance().Info(title + ": nothing to choose from");
                    return null;
                }
                list.SelectedIndex = 0;
                FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 36, FlowDirection = FlowDirection.RightToLeft };
                Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
                Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
                buttons.Controls.Add(cancel);
                buttons.Controls.Add(ok);
                list.DoubleClick += delegate { dialog.DialogResult = DialogResult.OK; };
                dialog.Controls.Add(list);
                dialog.Controls.Add(buttons);
                dialog.AcceptButton = ok;
                dialog.CancelButton = cancel;
                string choice = dialog.ShowDialog() == DialogResult.OK ? list.SelectedItem as string : null;
                Logger.Instance().Info(title + ": " + (choice ?? "cancelled"));
                return choice;
            }
        }
    }
}
