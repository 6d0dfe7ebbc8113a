/*
 * Builds font family menu items from an existing collection of header and separator items. It
 * takes an action that receives a chosen item.
 */
using System;
using System.Collections.Generic;

namespace WPFCommonFiles.Fonts
{
    public interface IFontFamilyCollectionExtender
    {
        IEnumerable<FontFamilyMenuItemViewModel> GetAvailableFontFamilyMenuItemCollection(IEnumerable<HeaderSeparatorCollectionItem> existingCollection, Action<FontFamilyMenuItemViewModel> selectionAction);
    }
}
