/*
 * Turns a window rectangle, plus a second rectangle used to look up the monitor DPI, into a
 * ScaleTransform for a 64 by 64 arrow. The arrow is shrunk uniformly so it fits within a quarter
 * of the window in each direction.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Selection.UI;

public class WindowRectToScaleTransformConverter : IMultiValueConverter
{
#region Implementations of IMultiValueConverter

	public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
	{
		// Anything other than exactly two Rect values yields UnsetValue, so the binding uses its
		// fallback instead of throwing.
		if (values == null || values.Length != 2 || !(values[0] is Rect) || !(values[1] is Rect))
		{
			return DependencyProperty.UnsetValue;
		}

		var windowRect = (Rect)values[0];

		var selectionUiDpi = MonitorAware.Models.DpiChecker.GetDpiFromRect((Rect)values[1]);

		var scale         = MonitorAware.Models.DpiChecker.GetScaleFromMonitorDpi(selectionUiDpi);
		var maxArrowWidth = arrowWidth * scale.X;
		var maxArrowHeight = arrowHeight * scale.Y;

		var maxWindowWidth = windowRect.Width * 0.25;

		var maxWindowHeight = windowRect.Height * 0.25;

		var horizontalScaling = 1d;
		var verticalScaling = 1d;

		if (maxArrowWidth > maxWindowWidth)
		{
			horizontalScaling = maxWindowWidth / maxArrowWidth;
		}

		if (maxArrowHeight > maxWindowHeight)
		{
			verticalScaling = maxWindowHeight / maxArrowHeight;
		}
		// keep the arrows proportional
		horizontalScaling = verticalScaling = Math.Min(horizontalScaling, verticalScaling);

		// Example with a scale of 1: a 200 by 400 window gives limits of 50 and 100. Since 64
		// exceeds 50, both factors become 0.78125 before the DPI scale is applied here.
		horizontalScaling *= scale.X;
		verticalScaling *= scale.Y;
		return new ScaleTransform(horizontalScaling, verticalScaling);
	}

	public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
	{
		throw new NotSupportedException();
	}

#endregion

	private const double arrowWidth = 64;
	private const double arrowHeight = 64;
}
