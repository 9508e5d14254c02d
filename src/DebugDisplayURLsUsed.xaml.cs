/*
 * Opens a modal window bound to a new DebugDisplayUrlsUsedViewModel and lets the user sort its URL
 * list by clicking a column header. Header_Click works out the direction from the clicked header
 * and the last click, which is kept in two fields. Sort then replaces the sort on the list's
 * default collection view with that single column.
 */
using System.Xml.XPath;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.ComponentModel;
using TurboTax.ViewModel;

namespace TurboTax
{
    public partial class DebugDisplayURLsUsed : Window
    {
        /// <summary>
        /// Kept between clicks so that a second click on the same header reverses the direction
        /// instead of starting again at ascending.
        /// </summary>
        GridViewColumnHeader _lastHeaderClicked = null;
        ListSortDirection _lastDirection = ListSortDirection.Ascending;



        public static void ShowUrlsUsed()
        {
            DebugDisplayURLsUsed window = new DebugDisplayURLsUsed();
            window.ShowDialog();
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public DebugDisplayURLsUsed()
        {
            this.InitializeComponent();
            this.DataContext = new DebugDisplayUrlsUsedViewModel();
        }

        /// <summary>
        /// Sorts the list by a single column
        /// </summary>
        /// <param name="sortBy"></param>
        /// <param name="direction"></param>
        internal void Sort(string sortBy, ListSortDirection direction)
        {
            // Clearing before adding leaves exactly one sort key, so the previous column's order
            // does not act as a tie-breaker.
            ICollectionView dataView = CollectionViewSource.GetDefaultView(UrlsListView.ItemsSource);

            dataView.SortDescriptions.Clear();
            SortDescription sd = new SortDescription(sortBy, direction);
            dataView.SortDescriptions.Add(sd);
            dataView.Refresh();
        }

        internal void Header_Click(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader headerClicked = e.OriginalSource as GridViewColumnHeader;
            if (headerClicked != null)
            {
                if (headerClicked.Column != null)
                {
                    if (headerClicked.Column.Header != null)
                    {
                        // The padding header is the filler area to the right of the last column,
                        // and it has no column to sort by.
                        if (headerClicked.Role != GridViewColumnHeaderRole.Padding)
                        {
                            ListSortDirection direction;
                            // For example, clicking one header twice sorts Ascending and then
                            // Descending, and clicking a different header next starts again at
                            // Ascending.
                            if (headerClicked != _lastHeaderClicked)
                            {
                                direction = ListSortDirection.Ascending;
                            }
                            else
                            {
                                if (_lastDirection == ListSortDirection.Ascending)
                                {
                                    direction = ListSortDirection.Descending;
                                }
                                else
                                {
                                    direction = ListSortDirection.Ascending;
                                }
                            }

                            // The header text is used as the sort property name, so it must match
                            // a property of the listed items.
                            string header = headerClicked.Column.Header as string;
                            Sort(header, direction);
                            _lastHeaderClicked = headerClicked;
                            _lastDirection = direction;
                        }
                    }
                }
            }
        }
    }
}
