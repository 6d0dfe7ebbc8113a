/*
 * Multi-value binding converter that shows an element only when its first two bound values,
 * multiplied, exceed a threshold (default 8). Unset, missing or non-numeric inputs give the hidden
 * value.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Converters
{
	public class PixelsWideToVisibilityConverter : IMultiValueConverter
	{
		public PixelsWideToVisibilityConverter()
		{
			PixelsPerFrameThreshold = 8;
			TrueValue = Visibility.Visible;
			FalseValue = Visibility.Collapsed;
		}
		public Visibility TrueValue { get; set; }
		public Visibility FalseValue { get; set; }
		public double PixelsPerFrameThreshold { get; set; }

		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			if (values.Any(value => value == DependencyProperty.UnsetValue))
			{
				return FalseValue;
			}
			double pixelsWide, pixelsPerFrame;
			try
			{
				pixelsWide = System.Convert.ToDouble(values[0]);
				pixelsPerFrame = System.Convert.ToDouble(values[1]);
			}
			catch
			{
				return FalseValue;
			}
			// Example: 2 pixels wide times 5 per frame gives 10, which is above 8, so TrueValue. A
			// product of exactly 8 is not above the threshold and gives FalseValue.
			return pixelsWide * pixelsPerFrame > PixelsPerFrameThreshold ? TrueValue : FalseValue;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			return new object[0];
		}
	}
}
