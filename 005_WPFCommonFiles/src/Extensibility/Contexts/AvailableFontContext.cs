/*
 * Answers extension requests for fonts by handing them to its collaborators. Font families come
 * from the font loader, menu items from the collection extender and English names from the static
 * name converter. Styles come from a list built once from the shared style collection. The
 * constructor requires all three injected services and throws before storing any of them if one is
 * null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ObsaDex.ExtensibilityFramework.Camtasia.AppContexts;
using WPFCommonControls.ViewModels;
using WPFCommonFiles.Fonts;
using FontStyleComboxItem = WPFCommonFiles.CustomControls.FontStyleComboxItem;

namespace WPFCommonFiles.Extensibility.Contexts
{
    public class AvailableFontContext : IAvailableFontContext
    {
        private readonly IFontLoader _fontLoader;
        private readonly IAvailableFontStyles _availableFontStyles;
        private readonly IFontFamilyCollectionExtender _fontFamilyCollectionExtender;

        public AvailableFontContext(IFontLoader fontLoader, IAvailableFontStyles availableFontStyles, IFontFamilyCollectionExtender fontFamilyCollectionExtender)
        {
            if (fontLoader == null || availableFontStyles == null || fontFamilyCollectionExtender == null)
            {
                // No parameter name is passed, so the exception does not say which of the three
                // arguments was null.
                throw new ArgumentNullException();
            }

            _fontLoader = fontLoader;
            _availableFontStyles = availableFontStyles;
            _fontFamilyCollectionExtender = fontFamilyCollectionExtender;
        }

        public IEnumerable<HeaderSeparatorItemBase> GetAvailableFontFamilies()
        {
            return _fontLoader.GetAvailableFontFamilies();
        }

        public IEnumerable<FontStyleComboxItem> GetAvailableFontStyles()
        {
            // Every call returns the same list instance, filled at type initialization, so all
            // callers share it.
            return _fontStyles;
        }

        /// <summary>
        /// The shared font styles as the items the extensions' style pickers take, made once.
        /// </summary>
        private static readonly List<FontStyleComboxItem> _fontStyles = AvailableFontStyles.AvailableFontStylesCollection
            .Select(style => new FontStyleComboxItem { textFontStyle = style.textFontStyle, DisplayString = style.DisplayString })
            .ToList();

        public string GetFontEnglishName(string fontName)
        {
            return FontFamilyNameConverter.ToEnglishFontFamily(fontName);
        }

        public IEnumerable<FontFamilyMenuItemViewModel> GetAvailableFontFamilyMenuItemCollection(Action<FontFamilyMenuItemViewModel> selectionAction)
        {
            // Passes an empty sequence of header items and hands selectionAction through
            // unchanged.
            return _fontFamilyCollectionExtender.GetAvailableFontFamilyMenuItemCollection(Enumerable.Empty<HeaderSeparatorCollectionItem>(), selectionAction);
        }
    }
}
