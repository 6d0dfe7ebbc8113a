using System.Windows.Controls;

namespace WPFCommonControls
{
    /// <summary>
    /// The progress bar of the project load window, bound to Value and Maximum.
    /// </summary>
    public class VisualStudioProgressBar : ProgressBar
    {
    }
}
