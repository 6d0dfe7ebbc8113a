using System.Windows.Controls;

namespace WPFCommonFiles.UI
{
    /// <summary>
    /// The main window's playback duration labels, placed in its middle bar.
    /// </summary>
    public class DurationLabels : UserControl
    {
    }
}
