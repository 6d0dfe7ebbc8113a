/*
 * Popup whose position comes from a custom placement callback. The callback centres the popup
 * horizontally on its target and sets its top at the target's bottom edge.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace WPFCommonFiles.DownloadAssets {
   public partial class StoreDownloadsPopup : Popup {
      public StoreDownloadsPopup() {
         InitializeComponent();

         // This runs after InitializeComponent, because that call creates the named element.
         AssetStoreDownloadsPopup.CustomPopupPlacementCallback += CustomPopupPlacementCallbackHandler;
      }

      private CustomPopupPlacement[] CustomPopupPlacementCallbackHandler(Size popupSize, Size targetSize, Point offset) {
         // Example: a target 200 wide by 30 high and a popup 120 wide give an origin of (40, 30).
         CustomPopupPlacement placement =
            new CustomPopupPlacement(
               new Point((targetSize.Width - popupSize.Width) / 2.0, targetSize.Height),
               PopupPrimaryAxis.Vertical);

         return new CustomPopupPlacement[] { placement };
      }
   }
}
