/*
 * Sticky popup that activates its containing window when opened. It places itself centered
 * horizontally over its target, with its bottom edge level with the target's bottom. Inside the
 * application's main window, the placement also pulls the popup left when its right edge would
 * pass the main window's right edge by more than that window's right border.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using WPFCamtasia.Controls;
using WPFCommonControls.ExtensionMethods;

namespace WPFCamtasia.UI
{
    /// <summary>
    /// Interaction logic for CaptionPopup.xaml
    /// </summary>
    public partial class CaptionPopup : StickyPopup
    {
        private Window _parentWindow;

        public CaptionPopup()
        {
            InitializeComponent();
            CustomPopupPlacementCallback = CenterBottomAlignPlacement;
            Opened += CaptionPopup_Opened;
        }

        private void CaptionPopup_Opened(object sender, EventArgs e)
        {
            ParentWindow?.Activate();
        }

        private Window ParentWindow
        {
            // Found by a visual-tree search on first use and cached afterwards.
            get { return _parentWindow ??= this.FindVisualAncestor<Window>(); }
        }

        public CustomPopupPlacement[] CenterBottomAlignPlacement(Size popupSize, Size targetSize, Point offset)
        {
            // For a 200×40 target and a 100×60 popup this gives x = 50 and y = -20. The popup is
            // then centered on the target and its bottom lines up with the target's bottom.
            var xOffset = targetSize.Width / 2 - popupSize.Width / 2;
            var yOffset = -popupSize.Height + targetSize.Height;

            if (ParentWindow == Application.Current.MainWindow)
            {
                //Now there are restrictions to how far the popup can go to the right
                //of the main window.
                var positionPoint = PlacementTarget.PointToScreen(new Point(0, 0));
                var targetRightEdge = positionPoint.X + targetSize.Width / 2
                                                     + ((FrameworkElement)Child).ActualWidth / 2;

                var actualWidth = Application.Current.MainWindow.ActualWidth * WPFCommonFiles.Helpers.DPIHelper.MainWindowDpiScale;
                positionPoint = Application.Current.MainWindow.PointToScreen(new Point(0, 0));
                var mainWindowRightEdge = positionPoint.X + actualWidth;

                // Positive when the centered popup's right edge passes the main window's right
                // edge. For example, 30 pixels past with an 8-pixel border shifts the popup 38
                // pixels left.
                var differenceInWidth = targetRightEdge - mainWindowRightEdge;
                var borderThickness = Application.Current.MainWindow.BorderThickness.Right;
                if (differenceInWidth > borderThickness)
                {
                    xOffset -= differenceInWidth + borderThickness;
                }
            }

            return new[]
            {
                                  new CustomPopupPlacement
                                      {
                                          Point = new Point(xOffset + offset.X, yOffset + offset.Y),
                                          PrimaryAxis = PopupPrimaryAxis.Vertical
                                      }
                              };
        }
    }
}
