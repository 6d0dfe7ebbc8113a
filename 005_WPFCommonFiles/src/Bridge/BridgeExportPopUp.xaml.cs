/*
 * Places the SharingPopUp element with a custom callback: centred over its target and lifted 15
 * units above the target's top.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace WPFCommonFiles.Bridge
{
    public partial class BridgeExportPopUp : Popup
    {
        public BridgeExportPopUp()
        {
            InitializeComponent();
            SharingPopUp.CustomPopupPlacementCallback += CustomPopupPlacement;
        }

        public CustomPopupPlacement[] CustomPopupPlacement(Size popupSize, Size targetSize, Point offset)
        {
            // For example, a 200-wide target and a 120-wide popup give 40; a wider popup gives a
            // negative value and extends past both sides.
            var horizontalHCenter = (targetSize.Width - popupSize.Width) / 2;
            
            return new[]
            {
                new CustomPopupPlacement(new Point(horizontalHCenter, -popupSize.Height - 15), PopupPrimaryAxis.Vertical)
            };
        }
    }
}
