/*
 * Lays out child elements in a fixed number of equal-width columns and gives every item the same
 * size. The panel width is split by Columns, and the height comes from ItemAspectRatio. A
 * collection of ColumnSettings maps column counts to aspect ratios. When Columns changes or that
 * collection is edited, the matching entry, if there is one, overwrites ItemAspectRatio. Both
 * properties trigger a new measure and arrange, which recompute the item size the same way and
 * place children row by row, left to right.
 */
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Collections.ObjectModel;
using System.Collections.Specialized;

namespace WPFCamtasia.MediaBin
{
    /// <summary>
    /// Child elements written inside the panel in XAML go into ColumnSettings rather than Children.
    /// </summary>
    [System.Windows.Markup.ContentProperty("ColumnSettings")]
    public class ColumnPanel : WrapPanel
    {
        public int Columns
        {
            get { return (int)GetValue(ColumnsProperty); }
            set { SetValue(ColumnsProperty, value); }
        }

        /// <summary>
        /// Defaults to 2 and must be positive, because a value of zero makes the integer row-count
        /// division in MeasureOverride throw.
        /// </summary>
        public static readonly DependencyProperty ColumnsProperty =
            DependencyProperty.Register("Columns", typeof(int), typeof(ColumnPanel),
              new FrameworkPropertyMetadata(2, FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsMeasure, OnColumnsChanged));

        private static void OnColumnsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((ColumnPanel)d).UpdateColumnSettings();
        }
        
        /// <summary>
        /// Width divided by height for each item; the default of 16/9 gives wide, video-shaped
        /// cells.
        /// </summary>
        public double ItemAspectRatio
        {
            get { return (double)GetValue(ItemAspectRatioProperty); }
            set { SetValue(ItemAspectRatioProperty, value); }
        }

        public static readonly DependencyProperty ItemAspectRatioProperty =
            DependencyProperty.Register("ItemAspectRatio", typeof(double), typeof(ColumnPanel),
              new FrameworkPropertyMetadata(16.0 / 9.0, FrameworkPropertyMetadataOptions.AffectsArrange | FrameworkPropertyMetadataOptions.AffectsMeasure));

        public ObservableCollection<ColumnSettings> ColumnSettings
        {
            get { return (ObservableCollection<ColumnSettings>)GetValue(ColumnSettingsProperty); }
            set { SetValue(ColumnSettingsProperty, value); }
        }

        public static readonly DependencyProperty ColumnSettingsProperty =
            DependencyProperty.Register("ColumnSettings", typeof(ObservableCollection<ColumnSettings>), typeof(ColumnPanel),
              new PropertyMetadata(OnColumnSettingsChanged));

        private static void OnColumnSettingsChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (e.OldValue != null)
            {
                ((INotifyCollectionChanged)e.OldValue).CollectionChanged -= delegate(object sender, NotifyCollectionChangedEventArgs innerArgs)
                {
                    OnColumnSettingsCollectionChanged(d, innerArgs);
                };
            }

            // Subscribes to edits of the new collection, so adding or removing a ColumnSettings
            // entry reapplies the aspect ratio for the current column count.
            if (e.NewValue != null)
            {
                ((INotifyCollectionChanged)e.NewValue).CollectionChanged += delegate(object sender, NotifyCollectionChangedEventArgs innerArgs)
                {
                    OnColumnSettingsCollectionChanged(d, innerArgs);
                };
            }
        }

        private static void OnColumnSettingsCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            ((ColumnPanel)sender).UpdateColumnSettings();
        }

        public ColumnPanel()
        {
            ColumnSettings = new ObservableCollection<ColumnSettings>();
        }

        /// <summary>
        /// Runs when Columns changes or the collection is edited. It takes the first entry whose
        /// ForColumns equals Columns; with no match, ItemAspectRatio keeps its current value.
        /// </summary>
        private void UpdateColumnSettings()
        {
            var forColumns = ColumnSettings.FirstOrDefault(cs => cs.ForColumns == Columns);
            if (forColumns != null)
            {
                ItemAspectRatio = forColumns.AspectRatio;
            }
        }

        // Determine the size of each resizable item for a given constraint size
        private Size GetItemSize(Size constraint, int itemsPerColumn)
        {
            double width = constraint.Width / itemsPerColumn;
            double height = width / ItemAspectRatio;
            return new Size(width, height);
        }

        protected override Size MeasureOverride(Size constraint)
        {
            // Example: a width of 900 with 3 columns and a ratio of 16/9 gives items of 300 by
            // 168.75. Seven children make (7 + 2) / 3 = 3 rows, so the desired height is 506.25.
            var itemSize = GetItemSize(constraint, Columns);

            int rows = (InternalChildren.Count + Columns - 1) / Columns;
            foreach (UIElement child in InternalChildren)
            {
                child.Measure(itemSize);
            }

            return new Size(constraint.Width, rows * itemSize.Height);
        }

        protected override Size ArrangeOverride(Size finalSize)
        {
            var itemSize = GetItemSize(finalSize, Columns);
            int i = 0;
            foreach (UIElement child in InternalChildren)
            {
                // Index i maps to column i % Columns and row i / Columns, so in the example above
                // child 4 lands at (300, 168.75).
                double x = itemSize.Width * (i % Columns);
                double y = itemSize.Height * (i / Columns);
                child.Arrange(new Rect(x, y, itemSize.Width, itemSize.Height));
                ++i;
            }
                    
            return finalSize;
        }
    }
}
