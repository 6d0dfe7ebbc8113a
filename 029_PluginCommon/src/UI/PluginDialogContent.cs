using System.Windows.Controls;

namespace PluginCommon.UI
{
    /// <summary>
    /// Base of the content a plugin shows inside its dialog.
    /// </summary>
    public class PluginDialogContent : UserControl
    {
    }
}
