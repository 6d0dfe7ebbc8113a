/*
 * Code-behind for the detailed VU meter view; it only loads its markup.
 */
namespace WPFTimeline.VUMeter
{
    using System.Windows;

    public partial class DetailedVUMeter
    {
        public DetailedVUMeter()
        {
            this.InitializeComponent();
        }
    }
}
