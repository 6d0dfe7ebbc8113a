/*
 * Builds a Thickness from four default sides, then overwrites the one side named by the converter
 * parameter with the bound number, negated first when ReverseSign is set, so one value drives a
 * single margin edge.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace WPFTimeline.Converters;

public class DoubleToMarginConverter : IValueConverter
{
    public double DefaultLeft   { get; set; }
    public double DefaultTop    { get; set; }
    public double DefaultRight  { get; set; }
    public double DefaultBottom { get; set; }
    public bool ReverseSign { get; set; }

    public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
    {
        double val = System.Convert.ToDouble(value);
        if (ReverseSign)
            val = -val;

        var margin = new System.Windows.Thickness(DefaultLeft,
                                                  DefaultTop,
                                                  DefaultRight,
                                                  DefaultBottom);

        // A non-string parameter makes this cast throw; null or any text other than Left, Top,
        // Right or Bottom matches no case, so the four defaults come back unchanged.
        string side = (string)parameter;

        switch (side)
        {
            case "Left":
                margin.Left = val;
                break;
            case "Top":
                margin.Top = val;
                break;
            case "Right":
                margin.Right = val;
                break;
            case "Bottom":
                margin.Bottom = val;
                break;
        }

        return margin;
    }

    /// <summary>
    /// Converting back always yields null, so a two-way binding gets no value back from the margin.
    /// </summary>
    public object ? ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
    {
        return null;
    }
}
