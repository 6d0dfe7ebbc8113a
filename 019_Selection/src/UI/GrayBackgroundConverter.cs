using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media.Imaging;

namespace Selection.UI
{
  class GrayBackgroundConverter : IMultiValueConverter
  {
    /// <summary>
    /// Converts gray background properties to an image.
    /// </summary>
    /// <param name="values">The properties to convert: IsActive, ImageBeforeHover, ImageAfterHover.</param>
    /// <param name="targetType">Type of the target.</param>
    /// <param name="parameter">The parameter.</param>
    /// <param name="culture">The culture.</param>
    public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
    {
      // Anything other than a bool and two bitmaps yields UnsetValue, so the binding falls back
      // instead of throwing.
      if (values == null || values.Length != 3 ||
          !(values[0] is bool) || !(values[1] is BitmapSource) || !(values[2] is BitmapSource))
      {
        return DependencyProperty.UnsetValue;
      }

      bool isActive = (bool)values[0];
      BitmapSource imageBeforeHover = (BitmapSource)values[1];
      BitmapSource imageAfterHover = (BitmapSource)values[2];

      // Active shows the before-hover image; inactive shows the after-hover one.
      if (!isActive)
      {
        return imageAfterHover;
      }

      return imageBeforeHover;
    }

    public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
