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
        // Forwards static ColorPicker swatch changes. Every instance stays subscribed, and each
        // SetDefaultMode call adds another subscription, so handlers can fire more than once.
        ColorPicker.MyColorsSwatchesChanged += MyColorSwatchesChanged;
    }

    public event EventHandler MyColorSwatchesChanged;

    public IEnumerable<Color> MyColors
    {
        get => ColorPicker.MyColorsSwatches;
        set => ColorPicker.SetMyColors(value);
    }

    public void SetDefaultMode(ColorPicker.PickerMode mode)
    {
        ColorPicker.MyColorsSwatchesChanged += MyColorSwatchesChanged;
        ColorPicker.SetDefaultMode(mode);
    }
}
