/*
 * Picks a brush for a multi-binding: values[0] is a resource key and values[1] is the element
 * whose resources are searched. A null or empty key yields a new default SolidColorBrush, and
 * ConvertBack throws, so the binding works one way only.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using NeverTranslateNS;

namespace WPFCommonFiles.Effects
{
	public class EffectBrushNameToSolidColorBrushConverter : IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			string effectBrushName = (string)values[0];
			FrameworkElement frameworkElem = (FrameworkElement)values[1];
			if (string.IsNullOrEmpty(effectBrushName))
				return new SolidColorBrush();
			// FindResource throws if no resource with this key can be reached from the element.
			return frameworkElem.FindResource(effectBrushName);
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
