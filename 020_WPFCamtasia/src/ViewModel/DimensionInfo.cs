/*
 * Holds a named width and height and builds the label shown for it, adding the size in parentheses
 * only when ShowDimension is true.
 */
using NeverTranslateNS;

namespace WPFCamtasia.ViewModel
{
    public class DimensionInfo
    {
        public string DimensionName { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }
        public bool ShowDimension { get; set; }

        public string GetDisplayString()
        {
            string result = DimensionName;

            if (ShowDimension)
            {
                // For example, 1920 by 1080 appends " (1920x1080)" after the name.
                result += $" ({Width}x{Height})".NeverTranslate();
            }

            return result;
        }
    }
}
