/*
 * Code-behind for a small debug dialog: OK closes it with a true result, and the duration box
 * accepts only digit input.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

using Intuit.Ctg.Map.UI;
namespace TurboTax
{
    /// <summary>
    /// Interaction logic for DebugProgressDialogTest.xaml
    /// </summary>
    public partial class DebugProgressDialogTest : Window
    {
        public DebugProgressDialogTest()
        {
            InitializeComponent();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult gives a ShowDialog caller a true result; Cancel is marked
            // IsCancel in the markup and gives false.
            DialogResult = true;
            Close();
        }

        /// <summary>
        /// Lets only digits through into the duration text box.
        /// </summary>
        /// <param name="e">The TextCompositionEventArgs that contains the event data.</param>
        private void duration_PreviewTextInput(object sender, TextCompositionEventArgs e)
        {
            if (!string.IsNullOrEmpty(e.Text))
            {
                int durationInMilliseconds = -1;

                // Each typed chunk must parse as a non-negative int, e.g. "7" passes while "-" or
                // "a" does not.
                if (int.TryParse(e.Text, out durationInMilliseconds) && durationInMilliseconds >= 0)
                {
                    base.OnPreviewTextInput(e);
                    return;
                }
            }

            // Marking the event handled keeps rejected text out of the box.
            e.Handled = true;
        }
    }
}
