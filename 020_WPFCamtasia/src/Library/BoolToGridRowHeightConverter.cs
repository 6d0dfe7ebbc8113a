/*
 * Maps a bool to a grid row height: false or null gives 0, and true gives the pixel size in the
 * parameter or one star without one.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace WPFCamtasia.Library
{
	public class BoolToGridRowHeightConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			var showGrid = value as bool?;
			var isVisible = (showGrid ?? false);
			if (!isVisible)
			{
				return new GridLength(0);
			}

			if (parameter != null)
			{
				// A parameter that does not parse as an int leaves size at 0, so "abc" collapses
				// the row.
				int.TryParse(parameter as string, out var size);
				return new GridLength(size);
			}

			return new GridLength(1, GridUnitType.Star);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return null;
		}
	}
}
