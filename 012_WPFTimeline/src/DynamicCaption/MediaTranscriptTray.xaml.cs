/*
 * Code-behind for the transcript tray control; it only loads its XAML.
 */
using System.Windows.Controls;

namespace WPFTimeline.DynamicCaption;

public partial class MediaTranscriptTray : UserControl
{
    public MediaTranscriptTray()
    {
        InitializeComponent();
    }
}
