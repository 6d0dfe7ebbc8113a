/*
 * User control exposing DisplayName as a dependency property, so the tooltip's XAML can bind the
 * shown name.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFTimeline.TimelineUI;
/// <summary>
/// Interaction logic for MediaBaseTooltip.xaml
/// </summary>
public partial class MediaBaseToolTip : UserControl
{
    /// <summary>
    /// Registered without metadata, so DisplayName defaults to null.
    /// </summary>
    public static readonly DependencyProperty DisplayNameProperty =
        DependencyProperty.Register(nameof(DisplayName), typeof(string), typeof(MediaBaseToolTip));

    public string DisplayName
    {
        get { return (string)GetValue(DisplayNameProperty); }
        set { SetValue(DisplayNameProperty, value); }
    }

    public MediaBaseToolTip()
    {
        InitializeComponent();
    }
}
