/*
 * Holds one canvas option as a numeric value paired with its display name.
 */
namespace WPFCamtasia.ViewModel
{
    public struct CanvasOptionsItem
    {
        public double OptionVal
        {
            get;
            set;
        }
        public string OptionName
        {
            get;
            set;
        }
    }
}
