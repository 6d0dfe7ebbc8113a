/*
 * Code-behind for the VU meter toggle button; it only loads its markup.
 */
namespace WPFTimeline.VUMeter
{
    using System.Windows;

    public partial class VUMeterToggleButton
    {
        public VUMeterToggleButton()
        {
            this.InitializeComponent();
        }
    }
}
