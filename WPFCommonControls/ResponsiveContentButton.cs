using System.Windows.Controls;

namespace WPFCommonControls
{
    /// <summary>
    /// A button of the main window's tool bar; it shows whatever content it is given.
    /// </summary>
    public class ResponsiveContentButton : Button
    {
    }
}
