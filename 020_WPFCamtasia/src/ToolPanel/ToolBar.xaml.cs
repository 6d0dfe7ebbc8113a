using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.UI;

namespace WPFCamtasia.ToolPanel;

/// <summary>
/// Interaction logic for ToolBar.xaml
/// </summary>
public partial class ToolBar : UserControl
{
    public ToolBar()
    {
        InitializeComponent();

        ToolOverflowPopup.Opened += this.OnOverflowPopupOpened;
    }

    /// <summary>
    /// A tool button's click goes to the tool manager, which hands it to the tool switcher.
    /// </summary>
    private void OnToolButtonClick(object sender, EventArgs e)
    {
        var toolButton = (ToolButton)sender;
        (DataContext as WPFCamtasia.ViewModel.ToolManager)?.ToolButtonClick(toolButton.ToolViewModel);
    }

    private void OnOverflowPopupOpened(object sender, EventArgs e)
    {
        // I don't know a better way to determine when the popup has finished its
        // animation and is fully opened.

        // After it is opened, we must find the first visible item so we can set the
        // focus to the first button in the popup.

        // In crunched space, some or all of the buttons in the popup will be hidden.
        int itemCount = OverflowPopupItemsControl.Items.Count;

        // The popup can open with no tools at all, leaving nothing to focus.
        if (itemCount <= 0)
        {
            // no items; nothing to focus
            return;
        }

        for (int itemIndex = 0; itemIndex < itemCount; ++itemIndex)
        {
            // Containers may not exist yet, so a null container is skipped rather than stopping
            // the search.
            var container = OverflowPopupItemsControl
                .ItemContainerGenerator
                ?.ContainerFromIndex(itemIndex);

            // In crunched space some buttons are hidden, so only a visible ToggleButton takes
            // focus.
            var firstVisibleItemInPopup = container?
                .FindChildInVisualTree<ToggleButton>(
                    (obj) => (obj as FrameworkElement)!.IsVisible
            );

            if (firstVisibleItemInPopup is not null)
            {
                // Now that the popup is open, we can focus on the first visible item.
                FocusController.FocusElement(firstVisibleItemInPopup);
                // Stop at the first match so focus lands on the topmost visible tool.
                break;
            }
        }
    }
}
