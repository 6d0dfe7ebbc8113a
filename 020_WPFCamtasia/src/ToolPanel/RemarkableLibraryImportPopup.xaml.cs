/*
 * Places the import popup above its target element through WPF's custom placement callback.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace WPFCamtasia.ToolPanel
{
    public partial class RemarkableLibraryImportPopup : Popup
    {

        public RemarkableLibraryImportPopup()
        {
            InitializeComponent();

            ImportingPopup.CustomPopupPlacementCallback += CustomPopupPlacement;
        }

        /// <summary>
        /// WPF treats the returned point as the popup's top-left corner relative to the target.
        /// With a target 100 wide and a popup 40 high the point is (-49, -45), so the popup's
        /// bottom edge sits 5 units above the target.
        /// </summary>
        public CustomPopupPlacement[] CustomPopupPlacement(Size popupSize, Size targetSize, Point offset)
        {
            var horizontal = targetSize.Width / 2 - 1;
            var vertical = popupSize.Height + 5;
            return new CustomPopupPlacement[]{
                    new CustomPopupPlacement(new Point(-horizontal, -vertical), PopupPrimaryAxis.Vertical)
            };
        }
    }
}
