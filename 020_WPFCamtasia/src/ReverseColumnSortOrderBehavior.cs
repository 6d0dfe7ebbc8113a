/*
 * Reverses the first-click sort direction of a DataGrid's Date Added column. When an unsorted
 * column with that header is about to sort, its direction is set to Ascending, and the grid's
 * default sorting then turns that into Descending.
 */
using System.ComponentModel;
using System.Windows.Controls;
using Microsoft.Xaml.Behaviors;
using WPFElementsRes.Properties;

namespace WPFCamtasia
{
    public class ReverseColumnSortOrderBehavior : Behavior<DataGrid>
    {
        private DataGrid _attachedElement;

        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;
            _attachedElement.Sorting += OnColumnSorted;
        }

        protected void OnColumnSorted(object sender, DataGridSortingEventArgs e)
        {
            // Only a string header equal to the IDS_Date_Added resource matches; any other header,
            // including a non-string one, is left alone.
            if(e.Column.Header as string == Resources.IDS_Date_Added)
            {
                if (e.Column.SortDirection == null)
                {
                    e.Column.SortDirection = ListSortDirection.Ascending;
                }
            }
        }
    }
}
