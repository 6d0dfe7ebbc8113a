using System.Windows;

namespace WPFCamtasia.DebugMenu;

/// <summary>
/// Interaction logic for ReveneraCollectedEventsWindow.xaml
/// </summary>
/// <metadoc>
/// <category>Tool 4 (Shine)</category>
/// <type>class</type>
/// </metadoc>
public partial class ReveneraCollectedEventsWindow : Window
{
    /// <summary>
    /// Constructor.
    /// </summary>
    /// <metadoc>
    /// <category>Tool 4 (Shine)</category>
    /// <type>function</type>
    /// </metadoc>
    public ReveneraCollectedEventsWindow(ReveneraCollectedEventsViewModel viewModel)
    {
        InitializeComponent();
        // Set after InitializeComponent so bindings declared in the markup resolve against this
        // view model.
        DataContext = viewModel;
    }
}
