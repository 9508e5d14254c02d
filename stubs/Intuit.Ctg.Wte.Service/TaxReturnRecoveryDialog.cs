// Stand-in for the host's tax-return recovery dialog (not the real library).
using System.Windows;
using System.Windows.Controls;
using Intuit.Ctg.Map;

namespace Intuit.Ctg.Wte.Service.Reporter
{
    /// <summary>
    /// Asks whether to recover the auto-saved return. The WPF window is built only when shown,
    /// so the dialog can be created (and its prompt answered through the DialogPrompt command) where WPF is absent.
    /// </summary>
    public class TaxReturnRecoveryDialog
    {
        private readonly string myPrompt;

        public TaxReturnRecoveryDialog(string prompt)
        {
            myPrompt = prompt;
            Logger.Instance().Info("Recovery dialog: " + prompt.Replace(System.Environment.NewLine, " | "));
        }

        /// <summary>Shows the window modally; true when the user chose to recover.</summary>
        internal bool ShowDialog()
        {
            Window window = new Window { Title = "Recover Tax Return", SizeToContent = SizeToContent.WidthAndHeight, ResizeMode = ResizeMode.NoResize, WindowStartupLocation = WindowStartupLocation.CenterScreen };
            StackPanel buttons = new StackPanel { Orientation = Orientation.Horizontal, HorizontalAlignment = HorizontalAlignment.Right };
            Button yes = new Button { Content = "_Yes", IsDefault = true, MinWidth = 75, Margin = new Thickness(4) };
            yes.Click += delegate { window.DialogResult = true; };
            buttons.Children.Add(yes);
            buttons.Children.Add(new Button { Content = "_No", IsCancel = true, MinWidth = 75, Margin = new Thickness(4) });
            StackPanel panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(new TextBlock { Text = myPrompt, TextWrapping = TextWrapping.Wrap, MaxWidth = 420, Margin = new Thickness(4) });
            panel.Children.Add(buttons);
            window.Content = panel;
            bool recover = window.ShowDialog() == true;
            Logger.Instance().Info("Recovery dialog answered: " + (recover ? "Yes" : "No"));
            return recover;
        }
    }
}
