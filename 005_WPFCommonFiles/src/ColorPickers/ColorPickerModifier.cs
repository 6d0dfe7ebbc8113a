/*
 * Exposes the static ColorPicker's saved color swatches, default mode and swatch-change event
 * through an instance interface, so callers can work with an object instead of static members.
 */
namespace WPFCommonFiles.ColorPickers;

using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Windows.Media;
using WPFCommonControls;

[ExcludeFromCodeCoverage]
public class ColorPickerModifier : IColorPickerModifier
{
    public ColorPickerModifier()
    {
        // Forwards static ColorPicker swatch changes. Every instance stays subscribed.
        ColorPicker.MyColorsSwatchesChanged += (s, e) => MyColorSwatchesChanged?.Invoke(s, e);
    }

    /// <summary>
    /// Raised with the sender and args ColorPicker reported, each time its swatches change.
    /// </summary>
    public event EventHandler MyColorSwatchesChanged;

    public IEnumerable<Color> MyColors
    {
        get => ColorPicker.MyColorsSwatches;
        set => ColorPicker.SetMyColors(value);
    }

    public void SetDefaultMode(ColorPicker.PickerMode mode)
    {
        ColorPicker.SetDefaultMode(mode);
    }
}
