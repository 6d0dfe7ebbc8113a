using System.Windows.Controls;

namespace WPFCommonControls
{
    /// <summary>
    /// The tab control of the tool and properties panels. It keeps the look and behaviour of
    /// <see cref="TabControl"/>.
    /// </summary>
    public class CustomTabControl : TabControl
    {
    }
}
