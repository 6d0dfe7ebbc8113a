using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace WPFCommonControls
{
    /// <summary>
    /// Reads and changes the settings that all color pickers share: the user's own swatches and the
    /// mode a picker opens in.
    /// </summary>
    public interface IColorPickerModifier
    {
        /// <summary>
        /// Raised when the shared swatches change.
        /// </summary>
        event EventHandler MyColorSwatchesChanged;

        IEnumerable<Color> MyColors { get; set; }

        void SetDefaultMode(ColorPicker.PickerMode mode);
    }
}
