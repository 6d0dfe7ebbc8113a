/*
 * Attaches to a ColorPicker and, each time a color pick ends, asks the bound properties panel to
 * give focus back if it is in editing mode. Nothing happens while PropertiesPanelGate is null,
 * which is its default.
 */
namespace WPFCommonFiles.ColorPickers;

using InteropDependencies.PropertiesPanel;
using System;
using System.Windows;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls;
using IPropertiesPanel = WPFCommonFiles.Interfaces.IPropertiesPanel;

public class ReturnFocusToTextEditingBehavior : Behavior<ColorPicker>
{
    public static readonly DependencyProperty PropertiesPanelGateProperty =
        DependencyProperty.Register(
            nameof(PropertiesPanelGate),
            typeof(IPropertiesPanel),
            typeof(ReturnFocusToTextEditingBehavior),
            new PropertyMetadata(null));

    public IPropertiesPanel? PropertiesPanelGate
    {
        get => (IPropertiesPanel?)GetValue(PropertiesPanelGateProperty);
        set => SetValue(PropertiesPanelGateProperty, value);
    }

    /// <summary>
    /// Only the end of a pick is observed; the start of a pick does nothing here.
    /// </summary>
    protected override void OnAttached()
    {
        AssociatedObject.ColorPickerEnded += ColorPickerEnded;
    }

    private void ColorPickerEnded(object sender, EventArgs e)
    {
        PropertiesPanelGate?.GiveFocusBackIfInEditingMode();
    }
}
