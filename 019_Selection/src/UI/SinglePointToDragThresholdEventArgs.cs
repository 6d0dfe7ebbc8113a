using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Markup;
using System.Windows.Media;

namespace Selection.UI;

/// <summary>
/// This class can be used to convert a standard point to a DragThresholdEventArgs
/// object that can be used as a property of a MouseMove event.
/// This will be useful if you try to bind a single mouse position (often stored in the ViewModel)
/// to the XAML element's regular MouseMove event.
/// </summary>
public class SinglePointToDragThresholdEventArgs : MarkupExtension, IValueConverter
{
#region Implementation of IValueConverter

	public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
	{
		// Non-Point values, including null, produce UnsetValue.
		if (!(value is Point) || value == null)
		{
			return DependencyProperty.UnsetValue;
		}

		var point = (Point)value;
		// A single point acts as start, current and the whole path, giving a zero length drag.
		var pointCollection = new PointCollection() {point};
		return new DragThresholdEventArgs(point, point, pointCollection);
	}

	public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
	{
		throw new NotSupportedException();
	}

	public override object ProvideValue(IServiceProvider serviceProvider)
	{
		// Returning itself lets the converter be used inline as a markup extension without a
		// resource.
		return this;
	}

#endregion
}
