/*
 * Places the library import popup. The constructor hooks a callback onto ImportingPopup that
 * returns the popup's position relative to its target.
 */
using System.Windows;
using System.Windows.Controls.Primitives;

namespace WPFCamtasia.ToolPanel;

public partial class LibraryImportPopup
{
    public LibraryImportPopup()
    {
        this.InitializeComponent();
        ImportingPopup.CustomPopupPlacementCallback +=
            this.CustomPopupPlacement;
    }

    //This method handles the positioning of the popup 
    //when the popup is opened
    public CustomPopupPlacement[] CustomPopupPlacement(Size popupSize,
        Size targetSize, Point offset)
    {
        // With a target 40 wide and a popup 100 tall, the offset is (-19, -105). The popup sits
        // above the target, with its bottom edge 5 above the target's top.
        var xOffset = targetSize.Width / 2 - 1;
        var yOffset = popupSize.Height + 5;

        var placement = new CustomPopupPlacement(
            new Point(-xOffset, -yOffset),
            PopupPrimaryAxis.Vertical);
        return new[] { placement };
    }
}
