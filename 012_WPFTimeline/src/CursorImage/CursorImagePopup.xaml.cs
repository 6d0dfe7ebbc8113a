/*
 * Code-behind for a popup control that only loads its XAML-defined content and holds no logic of
 * its own.
 */
using System.Windows.Controls.Primitives;
using WPFCommonFiles.EditingState;
using WPFTimeline.CustomCursor;
using WPFTimeline.Playhead;
using WPFTimeline.ViewModel;

namespace WPFTimeline.CursorImage;

/// <summary>
/// Interaction logic for CursorImagePopup.xaml
/// </summary>
public partial class CursorImagePopup : Popup
{
    public CursorImagePopup()
    {
        InitializeComponent();
    }
}
