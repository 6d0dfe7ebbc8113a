/*
 * Computes a caption popup's width from three bound values: a maximum width, the caption bar's
 * size and the popup itself. The bar width is mapped to an edit-box width plus 24 and capped at
 * the maximum. The result is then raised to a floor of 410 plus the width of the popup's caption
 * duration label. The floor is cached in instance fields, so one converter instance keeps reusing
 * it once a rendered label width has been seen.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Data;
using WPFCamtasia.Helpers;
using WPFCamtasia.UI;
using WPFCommonControls.ExtensionMethods;
using System.Windows;

namespace WPFCamtasia.Converters
{
    public class CaptionPopupWidthConverter : IMultiValueConverter
    {
        /// <summary>
        /// Floor used until the label has been found and sized.
        /// </summary>
        private double _minPopupWidth = 410;
        /// <summary>
        /// Becomes true only when ActualWidth was nonzero. A width taken from Measure leaves it
        /// false, so later conversions look at the label again.
        /// </summary>
        private bool _haveCalculatedMinPopupWidth = false;

        private void calculateMinPopupWidth(CaptionPopup popup)
        {
            if (_haveCalculatedMinPopupWidth)
                return;

            var label = popup.FindChildInLogicalTree<Label>(l => ((Label)l).Name == "captionDurationLabel");
            if (label == null)
                return;

            if (label.ActualWidth != 0)
            {
                _minPopupWidth = 410 + label.ActualWidth;
                _haveCalculatedMinPopupWidth = true;
                return;
            }

            // Before layout, ActualWidth is 0, so the label is measured with unlimited space to
            // get its desired width. For example, a width of 60 gives a floor of 470.
            if (!label.IsMeasureValid)
            {
                label.Measure(new Size(double.PositiveInfinity, double.PositiveInfinity));
            }
            _minPopupWidth = 410 + label.DesiredSize.Width;
        }

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if(!(values.Length == 3 &&
                values[0] is double &&
                values[1] is Size &&
                values[2] is CaptionPopup))
            {
                // A wrong count or wrong types give a width of 0.
                return 0.0;
            }


            var maxWidth = (double)values[0];
            var barSize = (Size)values[1];
            var popup = (CaptionPopup)values[2];

            calculateMinPopupWidth(popup);

            // The floor wins over the maximum. For example, a mapped width of 500 with a maximum
            // of 450 becomes 450, and Max against a floor of 470 then returns 470.
            return Math.Max(Math.Min(CaptionUIHelper.CSRLWidthToWPFEditBoxWidth(barSize.Width) + 24, maxWidth), _minPopupWidth);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
