using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WPFCamtasia.Converters
{
    /// <summary>
    /// Returns a <see cref="Visibility"/> indicating if a horizontally scrollable container
    /// is scrolled within the indicated percent of the end of its scroll range.
    /// It requires four inputs:
    /// <br/>The visibility of the content
    /// <br/>Its scroll state, obtained from the <see cref="System.Windows.Controls.ScrollViewer"/>
    /// class's <see cref="System.Windows.Controls.ScrollViewer.HorizontalOffset"/>
    /// <br/>The extent size obtained from <see cref="System.Windows.Controls.ScrollViewer"/>
    /// class's <see cref="System.Windows.Controls.ScrollViewer.ExtentWidth"/>
    /// <br/>And the size of its viewport, obtained from the ScrollViewer class's
    /// <see cref="System.Windows.Controls.ScrollViewer.ViewportWidth"/>
    /// <para>
    /// The <paramref name="parameter"/> is any type that can be converted to a double,
    /// and represents how close to the end of the scroll range, in percent, a scroll must be
    /// to cause the output visibility to become <see cref="Visibility.Hidden"/>.
    /// </para>
    /// </summary>
    public class HorizontalScrollingVisibilityConverter : IMultiValueConverter
    {
        /// <summary>
        /// Converts the values from source binding values to one value.
        /// </summary>
        /// <param name="values">The source binding values.</param>
        /// <param name="targetType">The type of the binding target property.</param>
        /// <param name="parameter">The converter parameter to use.</param>
        /// <param name="culture">The culture to use in the converter.</param>
        /// <returns>
        /// A converted value. If the method returns null, the valid null value is used.
        /// A return value of <see cref="T:System.Windows.DependencyProperty.UnsetValue" />
        /// indicates that the converter did not produce a value, and that the binding will use the
        /// <see cref="P:System.Windows.Data.BindingBase.FallbackValue" /> if it is available,
        /// or else will use the default value.
        /// A return value of <see cref="T:System.Windows.Data.Binding.DoNothing" /> indicates that the
        /// binding does not transfer the value or use the
        /// <see cref="P:System.Windows.Data.BindingBase.FallbackValue" />
        /// or the default value.
        /// </returns>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Do input error checking
            var doubleType = typeof(double);
            // Any missing or wrongly typed input makes the binding fall back rather than guess a
            // visibility.
            if (parameter == null ||
                values == null ||
                values.Length != 4 ||
                values[0] == null ||
                values[1] == null ||
                values[2] == null ||
                values[3] == null ||
                !(typeof(Visibility).IsAssignableFrom(values[0].GetType())) ||
                !doubleType.IsAssignableFrom(values[1].GetType()) ||
                !doubleType.IsAssignableFrom(values[2].GetType()) ||
                !doubleType.IsAssignableFrom(values[3].GetType()))
            {
                return DependencyProperty.UnsetValue;
            }
            var type = parameter.GetType();
            // Only a double or a string is accepted as the threshold percent.
            if (!doubleType.IsAssignableFrom(type) && !(typeof(string).IsAssignableFrom(type)))
                return DependencyProperty.UnsetValue;

            // The contents are always visible, so result is dependent completely upon how close
            // to the end of the scroll range we are
            double offset = (double)values[1];
            double extentWidth = (double)values[2];
            double viewportWidth = (double)values[3];

            // The scroll percent has to be less than this to keep the contents visible
            double endingScrollPercent; // scroll percent = i.e. 100 percent = all the way right
            if (parameter is string)
            {
                // Parsed with the invariant culture so XAML like "100" or "99.5" reads the same in
                // every locale; a malformed string throws.
                endingScrollPercent = double.Parse((string)parameter, NumberFormatInfo.InvariantInfo);
            }
            else
            {
                endingScrollPercent = (double)parameter;
            }

            // Determine the max amount we can scroll to the right, then determine the
            // percent of scroll we've currently accomplished
            // (that is, if we can't scroll at all, percent full is 0)
            double scrollableArea = extentWidth - viewportWidth;
            // Clamped to 0 through 100. For example, offset 450 over extent 1000 and viewport 550
            // gives 450 * 100 / 450, which is 100.
            double percentFull = (scrollableArea != 0) ? Math.Min(100, Math.Max(0, (offset * 100 / scrollableArea))) : 0;

            // If scrolled to within a specified percent from the end, hide
            // Fuzz it a bit to avoid floating point weirdness
            if (scrollableArea != 0 && Math.Abs(percentFull - endingScrollPercent) < 0.001)
                return Visibility.Hidden;
            return Visibility.Visible;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Binding.DoNothing leaves every source unchanged when the binding tries to write
            // back.
            return new object[] {Binding.DoNothing};
        }
    }
}
