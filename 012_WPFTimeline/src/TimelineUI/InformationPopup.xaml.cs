/*
 * Hosts a popup whose title, message and open state are dependency properties bound from XAML.
 * Each change of IsOpen re-chooses where the popup is anchored. The check reads the playhead frame
 * and the viewport frame range from the TimelineViewModel in DataContext. If the playhead lies
 * outside that range, the popup anchors to the nearest ScrollViewer ancestor; otherwise it anchors
 * to PrimaryPlacementTarget.
 */
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using WPFCommonControls.ExtensionMethods;
using WPFTimeline.ViewModel.TimelineViewModel;

namespace WPFTimeline.TimelineUI;

/// <summary>
/// Interaction logic for InformationPopup.xaml
/// </summary>
public partial class InformationPopup : UserControl
{
    /// <summary>
    /// DataContext is cast directly, so it must be a TimelineViewModel whenever IsOpen changes, or
    /// the cast throws.
    /// </summary>
    private TimelineViewModel TimelineVM => (TimelineViewModel)DataContext;

    public string TitleString
    {
        get { return (string)GetValue(TitleStringProperty); }
        set { SetValue(TitleStringProperty, value); }
    }

    public string MessageString
    {
        get { return (string)GetValue(MessageStringProperty); }
        set { SetValue(MessageStringProperty, value); }
    }

    public bool IsOpen
    {
        get { return (bool)GetValue(IsOpenProperty); }
        set { SetValue(IsOpenProperty, value); }
    }

    /// <summary>
    /// Static callback registered in IsOpenProperty's metadata; it forwards the change to the
    /// instance that raised it.
    /// </summary>
    private static void OnIsOpenChanged(object sender, DependencyPropertyChangedEventArgs e)
    {
        ((InformationPopup)sender).OnIsOpenChanged();
    }

    /// <summary>
    /// Runs on both opening and closing, so the anchor is recomputed each time the value flips.
    /// </summary>
    private void OnIsOpenChanged()
    {
        // Both bounds count as inside. With viewport frames 100 to 200, frame 200 anchors to
        // PrimaryPlacementTarget, while frame 250 or 99 anchors to the ScrollViewer.
        if (TimelineVM.ViewportInfoProvider.ViewportEndFrame < TimelineVM.PlayheadViewModel.CurrentFrame ||
            TimelineVM.ViewportInfoProvider.ViewportStartFrame > TimelineVM.PlayheadViewModel.CurrentFrame)
        {
            // If the current position line is not within the viewport
            // then we position relative to the viewport
            InformationPopupControl.PlacementTarget = this.FindVisualAncestor<ScrollViewer>();
        }
        else
        {
            // Otherwise, position relative to the position line
            InformationPopupControl.PlacementTarget = PrimaryPlacementTarget;
        }
    }

    public FrameworkElement PrimaryPlacementTarget
    {
        get { return (FrameworkElement)GetValue(PrimaryPlacementTargetProperty); }
        set { SetValue(PrimaryPlacementTargetProperty, value); }
    }

    public InformationPopup()
    {
        InitializeComponent();
    }

    public static readonly DependencyProperty TitleStringProperty = DependencyProperty.Register(
        "TitleString", typeof(string), typeof(InformationPopup), new PropertyMetadata(default(string)));

    public static readonly DependencyProperty MessageStringProperty = DependencyProperty.Register(
        "MessageString", typeof(string), typeof(InformationPopup), new PropertyMetadata(default(string)));

    /// <summary>
    /// The default of false means the callback first runs when IsOpen becomes true.
    /// </summary>
    public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
        "IsOpen", typeof(bool), typeof(InformationPopup),
        new PropertyMetadata(false, OnIsOpenChanged));

    public static readonly DependencyProperty PrimaryPlacementTargetProperty = DependencyProperty.Register(
        "PrimaryPlacementTarget", typeof(FrameworkElement), typeof(InformationPopup), new PropertyMetadata(default(FrameworkElement)));
}
