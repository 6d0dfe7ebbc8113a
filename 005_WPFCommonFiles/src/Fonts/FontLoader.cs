/*
 * Supplies the font families for font menus, loading them once and then returning the cached list.
 * The names come from the editor interop when it returns a non-empty list, and otherwise from the
 * fonts installed on the system. Each name is converted to its current-culture form by
 * FontFamilyNameConverter and stored as both StringVal and SearchText.
 */
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WPFCommonFiles.Fonts
{
    public class FontLoader: IFontLoader
    {
        private readonly IEditorInterop _editorInteropManager;

        /// <summary>
        /// Set after either branch, so later calls return the cached list even if it came out
        /// empty. Nothing resets it.
        /// </summary>
        private bool _fontsLoaded;

        private List<FontFamilyItemViewModel> _availableFontFamilies = [];

        public FontLoader(IEditorInterop editorInteropManager)
        {
            _editorInteropManager = editorInteropManager ?? throw new ArgumentNullException(nameof(editorInteropManager));
        }

        /// <summary>
        /// Returns the internal list itself, not a copy.
        /// </summary>
        public IEnumerable<FontFamilyItemViewModel> GetAvailableFontFamilies()
        {
            if(!_fontsLoaded)
            {
                LoadFontFamilies();
            }

            return _availableFontFamilies;
        }

        private void LoadFontFamilies()
        {
            var availableFontsFromUnmanaged = _editorInteropManager.GetUnmanagedFontFamilies();
            // A null or empty interop result falls back to the installed system fonts.
            if((availableFontsFromUnmanaged != null) && availableFontsFromUnmanaged.Any())
            {
                _availableFontFamilies = new(availableFontsFromUnmanaged.Count);
                for(int i = 0; i < availableFontsFromUnmanaged.Count; ++i)
                {
                    var fontName = FontFamilyNameConverter.ToUIFontFamily(availableFontsFromUnmanaged[i]);
                    FontFamilyItemViewModel fontItem = new()
                    {
                        StringVal = fontName,
                        SearchText = fontName
                    };

                    _availableFontFamilies.Add(fontItem);
                }
            }
            else
            {
                System.Drawing.Text.InstalledFontCollection installedFontFamilies = new();

                // GetLength(0) of the one-dimensional Families array is its element count.
                var fontFamilyCount = installedFontFamilies.Families.GetLength(0);
                _availableFontFamilies = new(fontFamilyCount);
                for(int i = 0;i < fontFamilyCount;i++)
                {
                    var fontFamily = installedFontFamilies.Families[i];
                    // Only this branch filters. Families without a Regular style are skipped, so
                    // the list can be shorter than fontFamilyCount.
                    if(fontFamily.IsStyleAvailable(System.Drawing.FontStyle.Regular))
                    {
                        var fontName = FontFamilyNameConverter.ToUIFontFamily(fontFamily.Name);
                        FontFamilyItemViewModel fontItem = new()
                        {
                            StringVal = fontName,
                            SearchText = fontName
                        };
                        _availableFontFamilies.Add(fontItem);
                    }
                }
            }

            _fontsLoaded = true;
        }

    }
}
