/*
 * Code-behind for a user control whose content comes from its XAML; the constructor only loads
 * that markup through InitializeComponent.
 */
using System.Windows;
using System.Windows.Controls;
using Intuit.Ctg.Map;
using Intuit.Ctg.Map.Base.Config;
using Intuit.Ctg.Wte.Kernel;

namespace TurboTax
{
    /// <summary>
    /// Interaction logic for TRMUserControl.xaml
    /// </summary>
    public partial class TrmUserControl : UserControl
    {
        public TrmUserControl()
        {
            InitializeComponent();
        }
    }
}
