/*
 * Provides a window bound to a new ValidateK1AttribsViewModel. ShowResults creates the window and
 * shows it with ShowDialog, which blocks the caller until the user closes it.
 */
using System.Windows;
using System.Windows.Controls;
using TurboTax.ViewModel;




namespace TurboTax
{
    /// <summary>
    /// Interaction logic for ValidateK1Attribs.xaml
    /// </summary>
    public partial class ValidateK1Attribs : Window
    {
        public static void ShowResults()
        {
            ValidateK1Attribs window = new ValidateK1Attribs();
            window.ShowDialog();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public ValidateK1Attribs()
        {
            this.InitializeComponent();
            this.DataContext = new ValidateK1AttribsViewModel();

        }
    }
}
