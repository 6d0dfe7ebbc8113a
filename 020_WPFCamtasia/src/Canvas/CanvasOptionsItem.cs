/*
 * Pairs a named option with a double value; as a struct, its defaults are a null name and 0.
 */
namespace WPFCamtasia.Canvas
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
