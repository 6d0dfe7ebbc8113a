/*
 * Exposes ShowSearchAllControls, a bool dependency property that defaults to false, on the
 * no-results view; apart from that the class only loads its XAML.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFCamtasia.AssetService;

public partial class AssetServiceNoResults : UserControl
{
    public static readonly DependencyProperty ShowSearchAllControlsProperty = DependencyProperty
        .Register(nameof(ShowSearchAllControls), typeof(bool), typeof(AssetServiceNoResults), new PropertyMetadata(default(bool)));

    public bool ShowSearchAllControls
    {
        get => (bool)GetValue(ShowSearchAllControlsProperty);
        set => SetValue(ShowSearchAllControlsProperty, value);
    }
    public AssetServiceNoResults()
    {
        InitializeComponent();
    }
}
