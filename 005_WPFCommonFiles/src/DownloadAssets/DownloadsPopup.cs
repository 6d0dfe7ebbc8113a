/*
 * Code-behind for the downloads popup that hooks a placement callback so the popup is centred
 * horizontally just below its target.
 */
using System.Windows;
using System.Windows.Controls.Primitives;

namespace WPFCommonFiles.DownloadAssets;

public partial class DownloadsPopup
{
  public DownloadsPopup()
  {
    InitializeComponent();
    DownloadsPopupRoot.CustomPopupPlacementCallback += CustomPopupPlacementCallbackHandler;
  }

  private CustomPopupPlacement[] CustomPopupPlacementCallbackHandler(Size popupSize, Size targetSize, Point offset)
  {
    // Example: a target 100 wide and a popup 300 wide give (100 - 300) / 2 = -100, so the popup
    // overhangs 100 on each side; y equals the target height.
    var horizontalOffset = (targetSize.Width - popupSize.Width) / 2;
    var defaultPlacement = new CustomPopupPlacement(new Point(horizontalOffset, targetSize.Height), PopupPrimaryAxis.Vertical);
    return new CustomPopupPlacement[] { defaultPlacement };
  }
}
