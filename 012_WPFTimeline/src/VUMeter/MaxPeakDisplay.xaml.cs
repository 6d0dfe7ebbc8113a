/*
 * Code-behind for the max peak display; it only loads its markup.
 */
namespace WPFTimeline.VUMeter
{
    using System.Windows;

    public partial class MaxPeakDisplay
    {
        public MaxPeakDisplay()
        {
            this.InitializeComponent();
        }
    }
}
