/*
 * Toggle button whose settings popup opens above it with right edges aligned, placed by a custom
 * placement callback.
 */
using System.Windows.Controls.Primitives;
using System.Windows;

namespace WPFCommonFiles.Bridge
{
	public partial class RevWindowSettingButton : ToggleButton
	{
		public RevWindowSettingButton()
		{
			InitializeComponent();

			RevSettingPopup.CustomPopupPlacementCallback += CustomPopupPlacement;
		}

		public CustomPopupPlacement[] CustomPopupPlacement(Size popupSize, Size targetSize, Point offset)
		{
			// With a target 100 wide and a popup 250 wide, xOffset is -150. The y value -height-10
			// leaves a 10-pixel gap above the button.
			double xOffset = targetSize.Width - popupSize.Width;
			return new CustomPopupPlacement[1] { new CustomPopupPlacement(new Point(xOffset, -popupSize.Height - 10), PopupPrimaryAxis.Vertical) };
		}
	}
}
