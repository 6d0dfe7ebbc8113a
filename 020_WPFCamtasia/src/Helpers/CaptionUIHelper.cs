/*
 * Converts caption widths between CSRL units and WPF widths with a linear scale and offset; the
 * edit-box forms also add or remove the system vertical scroll bar width.
 */
using System.Windows;

namespace WPFCamtasia.Helpers
{
	static class CaptionUIHelper
	{
        // additional width we add to add some spacing, estimated
		public const double POPUP_WIDTH_MINUS_EDIT_BOX_WIDTH = 24;
		public const double POPUP_MIN_WIDTH_MINUS_DURATION_LABEL = 410;
		const double CSRL_WIDTH_TO_WPF_WIDTH_RATIO = 1.05;
		const double CSRL_WIDTH_TO_WPF_WIDTH_OFFSET = 5;
		const double CSRL_WIDTH_TO_WPF_WIDTH_PADDING = 85;

		public static double CSRLWidthToWPFTextWidth(double captionCSRLWidth)
		{
			// For example, a CSRL width of 100 gives 100 * 1.05 + 5 = 110.
			return captionCSRLWidth * CSRL_WIDTH_TO_WPF_WIDTH_RATIO + CSRL_WIDTH_TO_WPF_WIDTH_OFFSET;
		}

		public static double WPFTextWidthToCSRLWidth(double captionWPFWidth)
		{
			// Removes the offset, divides by the ratio, then subtracts the padding: a WPF width of
			// 110 gives (110 - 5) / 1.05 - 85 = 15.
			return (captionWPFWidth - CSRL_WIDTH_TO_WPF_WIDTH_OFFSET) / CSRL_WIDTH_TO_WPF_WIDTH_RATIO - CSRL_WIDTH_TO_WPF_WIDTH_PADDING;
		}

		public static double CSRLWidthToWPFEditBoxWidth(double captionCSRLWidth)
		{
			return CSRLWidthToWPFTextWidth(captionCSRLWidth) + SystemParameters.VerticalScrollBarWidth;
		}

		public static double WPFEditBoxWidthToCSRLWidth(double captionWPFEditBoxWidth)
		{
			return WPFTextWidthToCSRLWidth(captionWPFEditBoxWidth - SystemParameters.VerticalScrollBarWidth);
		}
	}
}
