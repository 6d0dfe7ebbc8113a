/*
 * Groups the commands raised during one color pick into a combined command on the bound combiner.
 * When a pick starts, the current color is saved and combining begins; when it ends, combining
 * stops. EndCommandCombining receives true only when the color at the end equals the saved one.
 * With no combiner bound, both events do nothing.
 */
namespace WPFCommonFiles.ColorPickers;

using InteropDependencies.Project;
using System;
using System.Windows;
using System.Windows.Media;
using Microsoft.Xaml.Behaviors;
using WPFCommonControls;

public class CombineCommandsForColorPickerBehavior : Behavior<ColorPicker>
{
    public static readonly DependencyProperty ControlCommandCombinerProperty =
        DependencyProperty.Register(
            nameof(ControlCommandCombiner),
            typeof(IControlCommandCombiner),
            typeof(CombineCommandsForColorPickerBehavior));

    /// <summary>
    /// Color read at pick start and compared when the pick ends.
    /// </summary>
    private Color _previousColor;

    public IControlCommandCombiner? ControlCommandCombiner
    {
        get => (IControlCommandCombiner?)GetValue(ControlCommandCombinerProperty);
        set => SetValue(ControlCommandCombinerProperty, value);
    }

    protected override void OnAttached()
    {
        AssociatedObject.ColorPickerStarted += ColorPickerStarted;
        AssociatedObject.ColorPickerEnded += ColorPickerEnded;
    }

    private void ColorPickerStarted(object sender, EventArgs e)
    {
        _previousColor = AssociatedObject.Color;

        ControlCommandCombiner?.BeginCommandCombining();
    }

    private void ColorPickerEnded(object sender, EventArgs e)
    {
        // Example: a pick that starts on red and ends on red gives false here, so
        // EndCommandCombining receives true.
        var excecuteCommands = _previousColor != AssociatedObject.Color;

        ControlCommandCombiner?.EndCommandCombining(!excecuteCommands);
    }
}
