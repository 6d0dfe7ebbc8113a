/*
 * Lays out a single horizontal row of asset items and scrolls it in whole-item steps with a short
 * animation. MeasureOverride builds an AssetScrollCalculator from the first child's width and the
 * available width. ArrangeOverride places the children left to right starting at ScrollOffset, and
 * a change to VisibleIndex is turned into an offset through that calculator. Keyboard focus, mouse
 * clicks and the Left, Right and Enter keys drive SelectedIndex and a show-selection flag, which
 * UpdateSelectedItems copies into each child's BaseAssetViewModel.IsSelected. While
 * IsAnimatingScroll is true, key-up handling and new scroll animations are skipped.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using NeverTranslateNS;
using Routines.Utils;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.AssetService;
using WPFCommonFiles.UI;

namespace WPFCamtasia.AssetService;

public class AssetContentLane : Panel
{
    /// <summary>
    /// AffectsArrange makes each change, including every animation tick, re-run ArrangeOverride,
    /// which shifts all children by the current value.
    /// </summary>
    private static readonly DependencyProperty ScrollOffsetProperty = DependencyProperty.Register(
        "ScrollOffset",
        typeof(double),
        typeof(AssetContentLane),
        new FrameworkPropertyMetadata(
            0.0,
            FrameworkPropertyMetadataOptions.AffectsArrange));

    double ScrollOffset
    {
        get => (double)GetValue(ScrollOffsetProperty);
        set => SetValue(ScrollOffsetProperty, value);
    }

    public static readonly DependencyProperty VisibleIndexProperty =
        DependencyProperty.Register("VisibleIndex", typeof(int), typeof(AssetContentLane),
            new FrameworkPropertyMetadata(0, OnVisibleIndexChanged));

    /// <summary>
    /// Every change starts an animated scroll to the new index, including SetCurrentValue calls
    /// from OnSizeChanged. ScrollToRequestedVisibleIndex does nothing if the calculator has not
    /// been built by a first measure yet.
    /// </summary>
    static void OnVisibleIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        AssetContentLane assetContentLane = d as AssetContentLane;
        assetContentLane?.ScrollToRequestedVisibleIndex();
    }

    public int VisibleIndex
    {
        get => (int)GetValue(VisibleIndexProperty);
        // Only this CLR setter checks for a running animation; SetCurrentValue and bindings write
        // the dependency property directly and skip the check.
        set
        {
            if (IsAnimatingScroll)
            {
                throw new NotSupportedException("Changing visible index while scrolling is currently not supported".NeverTranslate());
            }
            SetValue(VisibleIndexProperty, value);
        }
    }

    public static readonly DependencyProperty SelectedIndexProperty =
        DependencyProperty.Register("SelectedIndex", typeof(int), typeof(AssetContentLane),
            new FrameworkPropertyMetadata(0));

    public int SelectedIndex
    {
        get => (int)GetValue(SelectedIndexProperty);
        set => SetValue(SelectedIndexProperty, value);
    }
    
    public static readonly DependencyProperty NumWholeItemsDisplayableProperty =
        DependencyProperty.Register("NumWholeItemsDisplayable", typeof(int), typeof(AssetContentLane),
            new FrameworkPropertyMetadata(0));
    public int NumWholeItemsDisplayable
    {
        get => (int)GetValue(NumWholeItemsDisplayableProperty);
        set => SetValue(NumWholeItemsDisplayableProperty, value);
    }

    public static readonly DependencyProperty IsAnimatingScrollProperty = DependencyProperty.Register(
        "IsAnimatingScroll",
        typeof(bool),
        typeof(AssetContentLane),
        new FrameworkPropertyMetadata(
            false));

    public bool IsAnimatingScroll
    {
        get => (bool)GetValue(IsAnimatingScrollProperty);
        set => SetValue(IsAnimatingScrollProperty, value);
    }

    /// <summary>
    /// When false, no item shows as selected, though SelectedIndex keeps its value; it is cleared
    /// on focus loss or on a click outside every item.
    /// </summary>
    bool _showSelection = true;

    AssetScrollCalculator _assetScrollCalculator;
    /// <summary>
    /// Set by an Enter KeyDown and cleared when HandleEnter opens a context menu, so that menu
    /// opens only after an Enter KeyDown reached this lane.
    /// </summary>
    bool _enterPressDetected;

    public AssetContentLane()
    {
        Background = Brushes.Transparent;
        SizeChanged += OnSizeChanged;

        GotKeyboardFocus += OnGotKeyboardFocus;
        LostKeyboardFocus += OnLostKeyboardFocus;
        KeyDown += OnKeyDown;
        KeyUp += OnKeyUp;
        MouseUp += OnMouseUp;
    }

    void OnMouseUp(object sender, MouseButtonEventArgs e)
    {
        // Finds the first child under the mouse. A result of -1 means the click landed on empty
        // lane space, which hides the selection without changing SelectedIndex.
        int index = -1;
        for (int i = 0; i < InternalChildren.Count; i++)
        {
            if (InternalChildren[i].IsMouseOver)
            {
                index = i;
                break;
            }   
        }

        Focus();
        
        if (index == -1)
        {
            _showSelection = false;
        }
        else
        {
            _showSelection = true;
            SelectedIndex = index;
        }
        UpdateSelectedItems();
    }

    void OnKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Enter)
        {
            _enterPressDetected = true;
        }
    }

    void OnKeyUp(object sender, KeyEventArgs e)
    {
        if (IsAnimatingScroll)
        {
            // Don't handle key presses when animating.
            return;
        }

        if (e.Key is Key.Left or Key.Right)
        {
            NavigateSelection(e.Key);
        }
    
        if (e.Key == Key.Enter)
        {
            e.Handled = true;
            HandleEnter();   
        }
    }

    /// <summary>
    /// Acts on the child whose view model is selected. A See All button in its visual tree takes
    /// priority and has its command run. Otherwise the context menu of the ItemLayoutRoot border is
    /// opened below that border, unless the menu is already open. Each child is cast to
    /// FrameworkElement and its DataContext to BaseAssetViewModel.
    /// </summary>
    void HandleEnter()
    {
        for (int i = 0; i < InternalChildren.Count; i++)
        {
            FrameworkElement fe = InternalChildren[i] as FrameworkElement;
            BaseAssetViewModel vm = fe.DataContext as BaseAssetViewModel;
            if (vm.IsSelected)
            {
                Button seeAllButton = fe.FindChildInVisualTree<Button>((child) => (child as Button).Name == "SeeAllButtonTile".NeverTranslate());
                Border itemLayoutRoot = fe.FindChildInVisualTree<Border>((child) => (child as Border).Name == "ItemLayoutRoot".NeverTranslate());
                if (seeAllButton != null)
                {
                    seeAllButton.Command?.Execute(null);
                    return;
                }
                
                if (itemLayoutRoot != null)
                {
                    ContextMenu c = itemLayoutRoot.ContextMenu;
                    if (c != null)
                    {
                        if (c.IsOpen) return;
                        if (!_enterPressDetected) return;
                        
                        c.PlacementTarget = itemLayoutRoot;
                        c.Placement = PlacementMode.Bottom;
                        c.IsOpen = true;
                        _enterPressDetected = false;
                        
                    }
                    return;
                }
            }
        }
    }
    
    void NavigateSelection(Key key)
    {
        _showSelection = true;
        int idx = SelectedIndex;
        if (key == Key.Left)
        {
            idx--;
        }
        else if (key == Key.Right)
        {
            idx++;
        }

        // Selection moves one item per key press; ClampUtil.Clamp is given the bounds 0 and the
        // last child index.
        SelectedIndex = ClampUtil.Clamp(0, ref idx, InternalChildren.Count - 1);

        int first = VisibleIndex;
        int last = VisibleIndex + NumWholeItemsDisplayable - 1;

        int newVisibleIndex = VisibleIndex;
        
        // Scrolls by at most one item to bring the selection back into view. Example: VisibleIndex
        // 3 with 4 whole items shows indexes 3 to 6. Moving to 7 asks for index 4, which is capped
        // at Count - 4, so with 8 children it stays 4.
        if (SelectedIndex < first)
        {
            newVisibleIndex--;
        }
        else if (SelectedIndex > last)
        {
            newVisibleIndex++;
            int max = InternalChildren.Count - NumWholeItemsDisplayable;
            newVisibleIndex = Math.Min(newVisibleIndex, max);
        }

        if (newVisibleIndex != VisibleIndex)
        {
            // This setter already triggers ScrollToRequestedVisibleIndex through
            // OnVisibleIndexChanged. The explicit call that follows then finds IsAnimatingScroll
            // true and returns without doing anything.
            VisibleIndex = newVisibleIndex;
            ScrollToRequestedVisibleIndex();
        }
        
        Focus();
        UpdateSelectedItems();
    }

    void OnGotKeyboardFocus(object sender, RoutedEventArgs e)
    {
        _showSelection = true;
        UpdateSelectedItems();
    }

    void OnLostKeyboardFocus(object sender, RoutedEventArgs e)
    {
        _showSelection = false;
        UpdateSelectedItems();
    }

    void UpdateSelectedItems()
    {
        for (int i = 0; i < InternalChildren.Count; i++)
        {
            FrameworkElement item = InternalChildren[i] as FrameworkElement;
            BaseAssetViewModel vm = item.DataContext as BaseAssetViewModel;
            vm.IsSelected = (i == SelectedIndex) && _showSelection;
        } 
    }

    /// <summary>
    /// Uses the calculator that MeasureOverride builds. If fewer items than fit in one row remain
    /// from VisibleIndex onward, VisibleIndex is pulled back. Example: 10 children, VisibleIndex 8
    /// and 4 whole items gives 10 - 8 = 2 &lt; 4, so VisibleIndex becomes 6 and the lane animates
    /// there. Otherwise the offset is snapped, without animation, to match the new item spacing.
    /// </summary>
    void OnSizeChanged(object sender, SizeChangedEventArgs e)
    {
        if (InternalChildren.Count == 0)
        {
            return;
        }

        int whole = _assetScrollCalculator.GetNumOfWholeItemsCouldBeDisplayedAtOnce();

        if(InternalChildren.Count - VisibleIndex < whole)
        {
            SetCurrentValue(VisibleIndexProperty, Math.Max(0, InternalChildren.Count - whole));
            return;
        }
        double scrollOffsetForIndex = _assetScrollCalculator.GetScrollOffsetForIndex(VisibleIndex);
        SetCurrentValue(ScrollOffsetProperty, scrollOffsetForIndex);
    }

    private void ScrollToRequestedVisibleIndex()
    {
        if (_assetScrollCalculator == null) return;
        
        double offset = _assetScrollCalculator.GetScrollOffsetForIndex(VisibleIndex);
        AnimateScrollOffset(offset);
    }

    /// <summary>
    /// A request made while an animation is running is dropped, not queued.
    /// </summary>
    void AnimateScrollOffset(double to)
    {
        if (IsAnimatingScroll)
        {
            return;
        }

        var doubleAnimation = new DoubleAnimation
        {
            Duration = TimeSpan.FromMilliseconds(200),
            EasingFunction = new CircleEase { EasingMode = EasingMode.EaseOut },
            To = to
        };
        
        doubleAnimation.Completed += OnAnimationCompleted;
        
        SetCurrentValue(IsAnimatingScrollProperty, true);
        BeginAnimation(ScrollOffsetProperty, doubleAnimation);
        return;

        // Writes the final value before removing the animation so that the base value already
        // equals the target and nothing jumps. Removing the animation lets later SetCurrentValue
        // calls on ScrollOffset show again.
        void OnAnimationCompleted(object sender, EventArgs e)
        {
            doubleAnimation.Completed -= OnAnimationCompleted;
            SetCurrentValue(ScrollOffsetProperty, to);
            BeginAnimation(ScrollOffsetProperty, null);
            SetCurrentValue(IsAnimatingScrollProperty, false); 
        }
    }

    protected override Size MeasureOverride(Size availableSize)
    {
        foreach (UIElement child in InternalChildren)
        {
            child.Measure(availableSize);
        }

        // Falls back to an item width of 1 when there are no children. An infinite available size
        // is reported as 0, so the calculator is always given a finite width.
        var assetItemWidth = InternalChildren.Count > 0 ? InternalChildren[0].DesiredSize.Width : 1;
        Size size = new( double.IsInfinity(availableSize.Width)? 0:availableSize.Width,
                        double.IsInfinity(availableSize.Height) ? 0 : availableSize.Height);

        // Rebuilt on every measure, so the spacing and whole-item count follow the latest width
        // and child count.
        _assetScrollCalculator = new AssetScrollCalculator(assetItemWidth, size.Width, InternalChildren.Count);
        SetCurrentValue(NumWholeItemsDisplayableProperty, _assetScrollCalculator.GetNumOfWholeItemsCouldBeDisplayedAtOnce());
        return size;
    }

    protected override Size ArrangeOverride(Size finalSize)
    {
        // Each child keeps its desired size and is placed one item width plus the computed gap to
        // the right of the previous child, starting at ScrollOffset.
        var space = _assetScrollCalculator.GetSpaceBetweenItems();

        var offset = ScrollOffset;

        for (var i = 0; i < InternalChildren.Count; i++)
        {
            var child = InternalChildren[i];
            Rect rect = new(new Point(offset, 0), child.DesiredSize);
            child.Arrange(rect);
            offset += (child.DesiredSize.Width + space);
        }

        return finalSize;
    }
}
