using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace WPFCamtasia.MediaBin
{
    /// <summary>
    /// Interaction logic for MediaBinImportPopup.xaml
    /// </summary>
    public partial class MediaBinImportPopup : Popup
    {
        public MediaBinImportPopup()
        {
            InitializeComponent();
            CustomPopupPlacementCallback += CustomPopupPlacement;

            Opened += OnOpened;
        }

        /// <summary>
        /// Moves keyboard focus into the popup each time it opens, so the first import button can
        /// be used without the mouse.
        /// </summary>
        private void OnOpened(object sender, EventArgs e)
        {
            Keyboard.Focus(ImportMediaButton);
        }

        /// <summary>
        /// With Placement set to Custom in XAML, WPF calls this for the position relative to the
        /// target button.
        /// </summary>
        public CustomPopupPlacement[] CustomPopupPlacement(Size popupSize, Size targetSize, Point offset)
        {
            //popupSize reports pretty accurate width but not accurate height so there really isn't a good way to determine the x offset using popup size
            //the x offset works appropriately with the popup width when centering over the management drop down.
            var xOffset = ((targetSize.Width / 2) - 1);

            //popupSize reports pretty accurate height but not accurate width because it forces the folder button to stretch.
            //the reason for doing +5 is to add enough pad to allow the mouse to make it over the popup before it disappears.
            //if the pad is too small you have to get it close enough to the button to put it in open state before being able to get to the popup.
            var yOffset = popupSize.Height + 5;

            // Negative offsets move the popup left and up, so it sits above its button.
            var placement = new CustomPopupPlacement(new Point(-xOffset, -yOffset), PopupPrimaryAxis.Vertical);

            return new[] { placement };
        }
    }
}
