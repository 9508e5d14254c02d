// Stand-in for the host's refund monitor view shown in the WPF tab bar (not the real library).
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Intuit.Ctg.Wte.Service.Delivery;

namespace Intuit.Ctg.Wte.Service.TaxDataModel.Wpf
{
    /// <summary>
    /// Refund figure in the tab bar; the stand-in engine computes none. Clicking the figure asks for the
    /// federal tax summary; "Add a state" asks to buy a state (the purchase picks which).
    /// </summary>
    public class RefundMonitorView : UserControl
    {
        public RefundMonitorView()
        {
            Hyperlink summary = new Hyperlink(new Run("Federal refund: not calculated"));
            summary.Click += delegate { FederalTaxSummary?.Invoke(this, EventArgs.Empty); };
            Hyperlink state = new Hyperlink(new Run("Add a state"));
            state.Click += delegate { DownloadState?.Invoke(this, new StateFulfillEventArgs()); };
            TextBlock text = new TextBlock { Margin = new Thickness(4), VerticalAlignment = VerticalAlignment.Center };
            text.Inlines.Add(summary);
            text.Inlines.Add(new Run("   "));
            text.Inlines.Add(state);
            Content = text;
        }

        /// <summary>The user asked to buy a state return.</summary>
        public event EventHandler<StateFulfillEventArgs> DownloadState;

        /// <summary>The user asked for the federal tax summary.</summary>
        public event EventHandler FederalTaxSummary;
    }
}
