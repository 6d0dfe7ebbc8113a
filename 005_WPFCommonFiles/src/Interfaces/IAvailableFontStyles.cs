/*
 * Contract exposing the font style items available for a font style combo box.
 */
using System.Collections.Generic;
using WPFCommonFiles.CustomControls;

namespace WPFCommonFiles.Interfaces
{
    public interface IAvailableFontStyles
    {
        IEnumerable<FontStyleComboxItem> AvailableFontStyles { get; }
    }
}
