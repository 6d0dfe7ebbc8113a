namespace WPFCommonFiles.Converters;

using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using NeverTranslateNS;

/// <summary>Converts a WindowState to a boolean value based upon a specified expected state.</summary>
public class WindowStateToBooleanConverter : IValueConverter
{
    /// <summary>Hydrates/Gets/Sets the window state expected by the user. WindowState.Normal is the default value.</summary>
    public WindowState ExpectedWindowState { get; set; }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        if (value is null)
        {
            // The message string lands in the paramName slot of ArgumentNullException.
            throw new ArgumentNullException("Value must not be null".NeverTranslate());
        }

        // A non-WindowState value throws InvalidCastException here.
        return (WindowState)value == ExpectedWindowState;
    }

    public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        throw new NotSupportedException();
    }
}
