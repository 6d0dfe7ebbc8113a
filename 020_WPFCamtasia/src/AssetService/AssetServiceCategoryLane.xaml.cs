/*
 * Moves keyboard focus into the lane's AssetContentLane when a scroll button that has focus
 * becomes hidden. Once the control has loaded, the content lane is found by name inside MainGrid
 * and both scroll buttons' visibility changes are watched.
 */
using System.Windows;
using System.Windows.Controls;
using NeverTranslateNS;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.UI;

namespace WPFCamtasia.AssetService;

public partial class AssetServiceCategoryLane : UserControl
{
    private AssetContentLane _assetcontentLane;
    public AssetServiceCategoryLane()
    {
        InitializeComponent();
        Loaded += OnLoaded;
    }

    private void OnLoaded(object sender, RoutedEventArgs e)
    {
        _assetcontentLane = MainGrid?.FindChildInVisualTree<AssetContentLane>((child) => (child as AssetContentLane).Name == "AssetContentLane".NeverTranslate());
        ScrollLeftButton.IsVisibleChanged += OnLeftScrollIsVisibleChanged;
        ScrollRightButton.IsVisibleChanged += OnRightScrollIsVisibleChanged;
    }
    
    private void OnLeftScrollIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        // Acts only when the button becomes hidden. The focus check is queued on the dispatcher so
        // it runs after the visibility change has been processed, and nothing is queued if the
        // content lane was not found.
        if(!(bool)e.NewValue)
        {
            _assetcontentLane?.Dispatcher.BeginInvoke(() =>
            {
                if (!ScrollLeftButton.IsKeyboardFocused)
                {
                    return;
                }

                SetKeyboardFocusOnContentLane();
            });
        }
    }

    private void OnRightScrollIsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        if(!(bool)e.NewValue)
        {
            _assetcontentLane?.Dispatcher.BeginInvoke(() =>
            {
                if (!ScrollRightButton.IsKeyboardFocused)
                {
                    return;
                }

                SetKeyboardFocusOnContentLane();
            });
        }
    }

    private void SetKeyboardFocusOnContentLane()
    {
        FocusController.FocusElement(_assetcontentLane);
    }
}
