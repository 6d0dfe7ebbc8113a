/*
 * A popup that opens with its bottom edge at the mouse pointer over its placement target. If it is
 * unloaded while still open, it clears the replacing flag on the bound drag state.
 */
using System.Windows.Controls.Primitives;
using System.Windows;
using WPFCommonFiles.Drags;
using WPFCommonControls.ExtensionMethods;

namespace WPFTimeline.Media
{
    public partial class ReplaceMediaPopup : Popup
    {
        public static readonly DependencyProperty DragStateProperty = DependencyProperty.Register("DragState", typeof(IDragState), typeof(ReplaceMediaPopup), new PropertyMetadata(null));

        public ReplaceMediaPopup()
        {
            InitializeComponent();
            // The inner popup's position is computed by the handler below each time WPF places it.
            ReplaceMediaOnTimelineOptionsPopup.CustomPopupPlacementCallback += CustomPopupPlacementCallbackHandler;
            Unloaded += OnUnloaded;
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            // The flag is cleared only for an open popup with a drag state, so removing the view
            // mid-replace does not leave the drag marked as replacing.
            if(IsOpen && DragState != null)
            {
                DragState.IsReplacingMedia = false;
            }
        }

        private CustomPopupPlacement[] CustomPopupPlacementCallbackHandler(Size popupSize, Size targetSize, Point offset)
        {
            Point mousePosition = PlacementTarget.GetRelativeMousePosition();
            // Subtracting the popup height puts its bottom at the pointer. For example, pointer Y
            // 300 and height 120 place the top at 180.
            double popupPlacementButtomPoint = mousePosition.Y - popupSize.Height;
            return new CustomPopupPlacement[] { new CustomPopupPlacement(new Point(mousePosition.X, popupPlacementButtomPoint), PopupPrimaryAxis.Vertical) };
        }

        public IDragState DragState
        {
            get { return (IDragState)GetValue(DragStateProperty); }
            set { SetValue(DragStateProperty, value); }
        }
    }
}
