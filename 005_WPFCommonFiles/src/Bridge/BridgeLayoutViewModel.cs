/*
 * Wraps one LayoutInfo as a selectable Bridge layout item. The constructor copies the id,
 * thumbnail and category and turns the aspect text into a BridgeSize. From those it derives a
 * localized category label and the collapsed height. ApplyBridgeItemCommand applies the layout
 * through the gate and announces the choice on BridgeSelectionChangedEvent, while IsSelected and
 * IsEnabled are set from outside.
 */
namespace WPFCommonFiles.Bridge
{
    using InteropDependencies.Bridge;
    using System;
    using System.Diagnostics;
    using System.Windows.Media.Imaging;
    using Prism.Commands;
    using Prism.Events;
    using Prism.Mvvm;
    using WPFElementsRes.Properties;

    [DebuggerDisplay($"{nameof(BridgeLayoutViewModel)} Id: {{Id}}")]
    public class BridgeLayoutViewModel : BindableBase, IBridgeItemViewModel
    {
        private readonly IBridgeGate _bridgeGate;
        private readonly IEventAggregator _eventAggregator;

        private bool _isSelected;
        private bool _isEnabled = true;

        public BridgeLayoutViewModel(LayoutInfo layoutInfo, IBridgeGate bridgeGate, IEventAggregator eventAggregator)
        {
            _bridgeGate = bridgeGate ?? throw new ArgumentNullException(nameof(bridgeGate));
            _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));

            // Checked after the two services, so a null service is reported before a null
            // layoutInfo.
            if (layoutInfo == null)
            {
                throw new ArgumentNullException(nameof(layoutInfo));
            }

            ApplyBridgeItemCommand = new DelegateCommand(SetLayout);

            Id = layoutInfo.Id;
            Thumbnail = layoutInfo.Thumbnail;
            // Size must be set before CategoryCollapsedHeight, which is computed from it.
            Size = AspectToBridgeSize(layoutInfo.Aspect);
            Category = layoutInfo.Category;
            CategoryName = GetCategoryName();
            CategoryCollapsedHeight = BridgeExension.GetCategoryCollapseHeight(Size);
        }

        /// <summary>
        /// Parsing ignores case, so "vertical" gives BridgeSize.Vertical. Null, empty or unknown
        /// text such as "wide" falls back to RecordingSize. Enum.TryParse also accepts a numeric
        /// string.
        /// </summary>
        private BridgeSize AspectToBridgeSize(string aspect)
        {
            return Enum.TryParse<BridgeSize>(aspect, ignoreCase: true, out BridgeSize aspectValue)
                ? aspectValue
                : BridgeSize.RecordingSize;
        }

        public BridgeSize Size { get; }

        public bool IsEnabled
        {
            get => _isEnabled;
            set => SetProperty(ref _isEnabled, value);
        }

        public bool IsSelected
        {
            get => _isSelected;
            set => SetProperty(ref _isSelected, value);
        }

        public bool IsMultiSelectable => false;

        public DelegateCommand ApplyBridgeItemCommand { get; }

        /// <summary>
        /// Applying the layout that is already selected does nothing. Whatever the gate's SetLayout
        /// returns is discarded, and the selection event is published regardless.
        /// </summary>
        private void SetLayout()
        {
            if (IsSelected)
            {
                return;
            }

            _ = _bridgeGate.SetLayout(Id, Size);
            var args = new BridgeSelectionChangedEventArgs(BridgeToolOption.Layout, Size, Id);
            _eventAggregator.GetEvent<BridgeSelectionChangedEvent>().Publish(args);
        }

        public BitmapSource? Thumbnail { get; }

        public string Id { get; }

        public BridgeLayoutCategory Category { get; }

        public string CategoryName { get; }

        public int CategoryCollapsedHeight { get; }

        /// <summary>
        /// Builds the label as a category name followed by an orientation in parentheses. Example:
        /// ScreenOnlyVertical gives the screen-only text with the vertical text. Any category not
        /// listed gets the balanced text with the horizontal text.
        /// </summary>
        private string GetCategoryName()
        {
            return Category switch
            {
                BridgeLayoutCategory.ScreenFocused => $"{Resources.IDS_Layout_Category_Screen_Focused} ({Resources.IDS_Bridge_Size_Horizontal})",
                BridgeLayoutCategory.CameraFocused => $"{Resources.IDS_Layout_Category_Camera_Focused} ({Resources.IDS_Bridge_Size_Horizontal})",
                BridgeLayoutCategory.ScreenOnly => $"{Resources.IDS_Layout_Category_Screen_Only} ({Resources.IDS_Bridge_Size_Horizontal})",
                BridgeLayoutCategory.ScreenOnlyVertical => $"{Resources.IDS_Layout_Category_Screen_Only} ({Resources.IDS_Bridge_Size_Vertical})",
                BridgeLayoutCategory.CameraOnly => $"{Resources.IDS_Layout_Category_Camera_Only} ({Resources.IDS_Bridge_Size_Horizontal})",
                BridgeLayoutCategory.CameraOnlyVertical => $"{Resources.IDS_Layout_Category_Camera_Only} ({Resources.IDS_Bridge_Size_Vertical})",
                BridgeLayoutCategory.BalancedVertical => $"{Resources.IDS_Layout_Category_Balanced} ({Resources.IDS_Bridge_Size_Vertical})",
                _ => $"{Resources.IDS_Layout_Category_Balanced} ({Resources.IDS_Bridge_Size_Horizontal})"
            };
        }
    }
}
