/*
 * Converts a long time value to a frame count, and back, by dividing or multiplying by a fixed
 * duration per frame.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using WPFSharedFiles.Wrappers;

namespace WPFCommonFiles.Bridge
{
	public class TimeToFrameConverter : IValueConverter
	{
		private const long _durationPerFrame = 23520000;

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			long time;
			if (value is long)
			{
				time = (long)value;
			}
			else
			{
				return DependencyProperty.UnsetValue;
			}
			// Integer division truncates, so 47040000 gives 2 and 47039999 gives 1.
			return checked(time / _durationPerFrame);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (value == null)
			{
				return DependencyProperty.UnsetValue;
			}
			// Accepts any value System.Convert.ToInt64 can handle. The checked multiply throws
			// OverflowException instead of wrapping around.
			return checked(System.Convert.ToInt64(value) * _durationPerFrame);
		}
	}
}
