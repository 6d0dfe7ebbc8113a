using System.Windows;
using System.Windows.Controls;

namespace WPFCommonFiles.CustomControls;

/// <summary>
/// The first item is visible and later SelectedIndex makes switch to any other item, containing any visual or non visual elements.
/// </summary>
public class SwitchableItemsControl : ItemsControl
{
    public static readonly DependencyProperty SelectedIndexProperty =
        DependencyProperty.Register(nameof(SelectedIndex), typeof(int), typeof(SwitchableItemsControl),
            new PropertyMetadata(0, SelectedIndexChanged));
    public SwitchableItemsControl()
    {
        // Containers may not exist yet when SelectedIndex is first set, so visibility is applied
        // again once loaded.
        Loaded += (sender, e) => UpdateItemsVisibility();
    }

    public int SelectedIndex
    {
        get => (int)GetValue(SelectedIndexProperty);
        set => SetValue(SelectedIndexProperty, value);
    }

    private static void SelectedIndexChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        (d as SwitchableItemsControl)!.UpdateItemsVisibility();
    }

    /// <summary>
    /// Items whose container is not generated are skipped. At a SelectedIndex of -1 every container is
    /// collapsed.
    /// </summary>
    private void UpdateItemsVisibility()
    {
        for (int i = 0; i < Items.Count; i++)
        {
            FrameworkElement element = (FrameworkElement)ItemContainerGenerator.ContainerFromIndex(i);
            if (element != null)
            {
                Visibility visibility = i == SelectedIndex ? Visibility.Visible : Visibility.Collapsed;
                element.Visibility = visibility;
            }
        }
    }
}
