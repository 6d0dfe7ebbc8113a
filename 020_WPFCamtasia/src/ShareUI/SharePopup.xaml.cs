/*
 * Positions the share popup by hooking its placement callback at construction, so WPF asks
 * CustomPopupPlacement where to place it relative to its target.
 */
using System.Windows;
using System.Windows.Controls.Primitives;

namespace WPFCamtasia.ShareUI
{
    public partial class SharePopUp
    {
        public SharePopUp()
        {
            InitializeComponent();
            SharingPopUp.CustomPopupPlacementCallback += CustomPopupPlacement;
        }

        public CustomPopupPlacement[] CustomPopupPlacement(Size popupSize,
                                                           Size targetSize,
                                                           Point offset)
        {
            // For example, a target 200 wide and a popup 120 wide give an offset of 40; the offset
            // is negative when the popup is wider than the target.
            double horizontalCenteringOffset = (targetSize.Width - popupSize.Width) / 2;

            const int bottomPadding = 5;
            // The popup's top edge sits 5 units above the target's bottom, overlapping it
            // slightly.
            var placement = new CustomPopupPlacement(
                new Point(horizontalCenteringOffset, targetSize.Height - bottomPadding),
                PopupPrimaryAxis.Vertical);

            return new[] {placement};
        }
    }
}
