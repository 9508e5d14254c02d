// Stand-in for the host's refund monitor view shown in the WPF tab bar (not the real library).
using System.Windows;
using System.Windows.Controls;

namespace Intuit.Ctg.Wte.Service.TaxDataModel.Wpf
{
    /// <summary>Refund figure in the tab bar; the stand-in engine computes none.</summary>
    public class RefundMonitorView : UserControl
    {
        public RefundMonitorView()
        {
            Content = new TextBlock { Text = "Federal refund: not calculated", Margin = new Thickness(4), VerticalAlignment = VerticalAlignment.Center };
        }
    }
}
