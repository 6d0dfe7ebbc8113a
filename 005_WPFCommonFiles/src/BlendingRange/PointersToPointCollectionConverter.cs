/*
 * Maps the pointers to a closed polygon for a control of the bound width and height. The bound
 * values come in order as pointers, width, height. The shape starts at the bottom-left corner,
 * runs through each pointer in order, and ends at the bottom-right corner.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using InteropDependencies.PropertiesPanel;

namespace WPFCommonFiles.BlendingRange
{
    public class PointersToPointCollectionConverter : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            var pointers = (IEnumerable<IBlendingRangePointer>)values[0];
            var actualWidth = (double)values[1];
            var actualHeight = (double)values[2];

            var collection = new PointCollection
            {
                new Point(0, actualHeight)
            };

            foreach (var pointer in pointers)
            {
                // Brightness and intensity are read as percentages, and y is flipped because
                // screen y grows downward. With width 200 and height 100, brightness 50 and
                // intensity 75 map to (100, 25).
                var x = actualWidth * pointer.Brightness / 100;
                var y = actualHeight - actualHeight * pointer.Intensity / 100;
                collection.Add(new Point(x, y));
            }

            collection.Add(new Point(actualWidth, actualHeight));

            return collection;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
