/*
 * Pairs a column count with an item aspect ratio, and ColumnPanel applies AspectRatio whenever its
 * Columns equals ForColumns. Because it is a DependencyObject, both values can be set or bound in
 * XAML.
 */
using System.Windows;
using System.Diagnostics.CodeAnalysis;
namespace WPFCamtasia.MediaBin
{
    [ExcludeFromCodeCoverage()]
    public class ColumnSettings : DependencyObject
    {
        public int ForColumns
        {
            get { return (int)GetValue(ForColumnsProperty); }
            set { SetValue(ForColumnsProperty, value); }
        }

        public static readonly DependencyProperty ForColumnsProperty =
            DependencyProperty.Register("ForColumns", typeof(int), typeof(ColumnSettings), new PropertyMetadata());


        public double AspectRatio
        {
            get { return (double)GetValue(AspectRatioProperty); }
            set { SetValue(AspectRatioProperty, value); }
        }

        /// <summary>
        /// Defaults to 16/9, the same as the panel's own default ratio.
        /// </summary>
        public static readonly DependencyProperty AspectRatioProperty =
            DependencyProperty.Register("AspectRatio", typeof(double), typeof(ColumnSettings), new PropertyMetadata(16.0/9.0));
    }
}
