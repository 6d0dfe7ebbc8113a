using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using WPFCommonFiles.AttachedProperties;
using WPFCommonControls.ExtensionMethods;

namespace WPFCommonFiles.CustomControls;

/// <summary>
/// Overrides the default scrollViewer control
/// </summary>
public class ArrowKeySuppressingScrollViewer : ScrollViewer
{
    /// <summary>
    /// Creates a new instance of the scrollview and registers scroll changed events.
    /// </summary>
    public ArrowKeySuppressingScrollViewer()
    {
        // The handler belongs to this same instance, so it is never unsubscribed.
        ScrollChanged += OnScrollChanged;
    }

    /// <summary>
    /// This gets executed when our scrollviewer scrolls. 
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void OnScrollChanged(object? sender, ScrollChangedEventArgs e)
    {
        //if we haven't scrolled in either direction then return.
        if ((e.VerticalChange == 0) && (e.HorizontalChange == 0))
        {
            // Skips scroll events raised only by extent or viewport size changes.
            return;
        }

        // all popups found in elements that our scroll viewer contains.
        foreach (var popup in this.FindChildrenInVisualTree<Popup>())
        {
            // A popup owned by a ComboBox or Menu closes through its owner, so it is left alone
            // here.
            var comboBox = popup.FindVisualAncestor<ComboBox>();
            var menu = popup.FindVisualAncestor<Menu>();

            // if the popup already has a parent that is a combobox or menu then skip it.
            if ((comboBox != null) || (menu != null))
            {
                continue;
            }

            // if the focus is not on a text box, the mouse is not over the popup and
            // the popup's StaysOpenOnScroll property is false then the popup should be closed
            if ((Keyboard.FocusedElement is not TextBox) && (!popup.IsMouseOver) && (!(bool)popup.GetValue(CustomPopupProperties.StaysOpenOnScrollProperty)))
            {
                // A popup stays open while a text box has keyboard focus, while the mouse is over
                // it, or when StaysOpenOnScroll is true.
                popup.IsOpen = false;
            }
        }
    }

    /// <summary>
    /// Stops key presses from scrolling the viewer.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnKeyDown(KeyEventArgs e)
    {
    }
}
