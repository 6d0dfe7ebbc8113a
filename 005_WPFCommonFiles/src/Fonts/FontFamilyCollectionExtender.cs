/*
 * Builds the font-family menu in three parts. First come the given entries, converted to menu view
 * models together with their submenus. Then comes an "All" header, added only if there was at
 * least one entry. Last comes one selectable item for each font family the loader returns. The
 * selection callback is attached to every font item and every submenu item, while the top-level
 * converted entries keep the Command copied from their source item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WPFCommonControls.ViewModels;

namespace WPFCommonFiles.Fonts
{
    public class FontFamilyCollectionExtender : IFontFamilyCollectionExtender
    {
        private readonly IFontLoader _fontLoader;

        /// <summary>
        /// Built once per extender, so the same header instance is added to every list this
        /// extender returns.
        /// </summary>
        private readonly FontFamilyMenuItemViewModel _allHeader;

        public FontFamilyCollectionExtender(IFontLoader fontLoader)
        {
            _fontLoader = fontLoader ?? throw new ArgumentNullException(nameof(fontLoader));

            _allHeader = new()
            {
                IsHeader = true, 
                StringVal = WPFElementsRes.Properties.Resources.IDS_All 
            };
        }

        public IEnumerable<FontFamilyMenuItemViewModel> GetAvailableFontFamilyMenuItemCollection(
            IEnumerable<HeaderSeparatorCollectionItem> existingCollection,
            Action<FontFamilyMenuItemViewModel> selectionAction)
        {
            var resultCollection = GetExtendedMenuItemViewModelCollection(existingCollection, selectionAction);

            // With an empty existingCollection no header is added and the result holds only font
            // items. Example: 2 entries and 3 fonts give 2 + 1 header + 3 = 6 items.
            if(resultCollection.Any())
            {
                resultCollection.Add(_allHeader);
            }

            var availableFonts = _fontLoader.GetAvailableFontFamilies();
            foreach (var item in availableFonts)
            {
                var newItem = CreateMenuItemFromHeaderSeparatorItemBase(item);
                // Setting SelectFontFamilyAction is what creates the item's Command, so every font
                // item becomes clickable here.
                newItem.SelectFontFamilyAction = selectionAction;

                resultCollection.Add(newItem);
            }

            return resultCollection;
        }

        /// <summary>
        /// Headers and separators keep their StringVal but get an empty SearchText. Command, flags
        /// and underscore escaping are copied as they are.
        /// </summary>
        private FontFamilyMenuItemViewModel CreateMenuItemFromCollectionItem(HeaderSeparatorCollectionItem item)
        {
            var itemString = item.IsHeader || item.IsSeparator
                ? string.Empty
                : item.StringVal;

            return new()
            {
                IsEnabled = item.IsEnabled,
                IsHeader = item.IsHeader,
                IsSeparator = item.IsSeparator,
                Command = item.Command,
                StringVal = item.StringVal,
                SearchText = itemString,
                ShouldEscapeUnderscores = item.ShouldEscapeUnderscores,
            };
        }

        /// <summary>
        /// Every font item is enabled, neither header nor separator, and escapes underscores. Its
        /// StringVal doubles as SearchText.
        /// </summary>
        private FontFamilyMenuItemViewModel CreateMenuItemFromHeaderSeparatorItemBase(
            HeaderSeparatorItemBase headerSeparatorItemBase)
        {
            return new()
            {
                StringVal = headerSeparatorItemBase.StringVal,
                SearchText = headerSeparatorItemBase.StringVal,
                IsEnabled = true,
                IsHeader = false,
                IsSeparator = false,
                ShouldEscapeUnderscores = true,
            };
        }

        /// <summary>
        /// Goes only one level deep: the SubcollectionItems of a submenu item are not visited.
        /// </summary>
        private List<FontFamilyMenuItemViewModel> GetExtendedMenuItemViewModelCollection(
            IEnumerable<HeaderSeparatorCollectionItem> existingCollection,
            Action<FontFamilyMenuItemViewModel> selectionAction)
        {
            var resultCollection = new List<FontFamilyMenuItemViewModel>();
            foreach(var item in existingCollection)
            {
                var newItem = CreateMenuItemFromCollectionItem(item);
                foreach (var subcollectionItem in item.SubcollectionItems)
                {
                    var newSubCollectionItem = CreateMenuItemFromCollectionItem(subcollectionItem);
                    newSubCollectionItem.SelectFontFamilyAction = selectionAction;
                    
                    newItem.SubMenuItems.Add(newSubCollectionItem);
                }

                resultCollection.Add(newItem);
            }

            return resultCollection;
        }

        
    }
}
