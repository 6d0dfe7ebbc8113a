/*
 * Places the import popup relative to its target: the constructor hooks a custom placement
 * callback, which returns one placement that puts the popup above the target, shifted left, with
 * vertical as the primary axis.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;


namespace WPFCamtasia.ToolPanel
{
    public partial class MediaBinImportPopup
    {
        public MediaBinImportPopup()
        {
            InitializeComponent();
            ImportingPopup.CustomPopupPlacementCallback += CustomPopupPlacement;
        }

        // ReSharper disable once UnusedMember.Global
        public CustomPopupPlacement[] CustomPopupPlacement(Size popupSize, Size targetSize, Point offset)
        {
            const double offsetDiff = 1.0;
            const double padding = 5.0;
            // The offset parameter is not used; for a 40-wide target and 30-high popup this yields
            // (-19, -35), so the popup's bottom edge sits 5 units above the target's top.
            var placementX = (targetSize.Width / 2.0) - offsetDiff;
            var placementY = popupSize.Height + padding;

            var placement = new CustomPopupPlacement(new Point(-placementX, -placementY), PopupPrimaryAxis.Vertical);
            return new[] { placement };
        }

    }
}
