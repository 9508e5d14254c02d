/*
 * Shows the unsupported-OS alert window. The constructor creates an UnsupportedOSViewModel, keeps
 * it in the field and sets it as DataContext, so the window's bindings read from that same
 * instance.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Windows.Forms;
using TurboTax.ViewModel;
using System.Windows.Interop;



namespace TurboTax
{
    /// <summary>
    /// Interaction logic for UnsupportedOSAlert.xaml
    /// </summary>
    public partial class UnsupportedOSAlert : Window
    {
        public UnsupportedOSAlert()
        {
            this.InitializeComponent();           
            unsupportedOS = new UnsupportedOSViewModel();
            DataContext = unsupportedOS; 

        }

        private UnsupportedOSViewModel unsupportedOS;

        
    }


}
