/*
 * Code-behind for a popup that uses a custom placement callback to center itself horizontally on
 * its target and sit just below it. In WPF, the callback only takes effect when the popup's
 * Placement is Custom.
 */
using System.Windows;
using System.Windows.Controls.Primitives;

namespace WPFCommonFiles.ShareUI
{
	public partial class SharePopUp : Popup
	{
		public SharePopUp()
		{
			InitializeComponent();

			SharingPopUp.CustomPopupPlacementCallback += CustomPopupPlacement;
		}

		public CustomPopupPlacement[] CustomPopupPlacement(Size popupSize, Size targetSize, Point offset)
		{
			// For example, a target 200 wide and a popup 120 wide give an offset of 40. The
			// vertical position puts the popup's top 5 units above the target's bottom edge, so
			// the two overlap slightly.
			var horizontalOffset = (targetSize.Width - popupSize.Width) / 2;

			return new[]
				{
					new CustomPopupPlacement(new Point(horizontalOffset, targetSize.Height - 5),
						PopupPrimaryAxis.Vertical),
				};
		}
	}
}
