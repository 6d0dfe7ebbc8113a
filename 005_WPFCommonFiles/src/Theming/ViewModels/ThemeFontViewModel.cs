/*
 * Edits one theme text style, stored as a text attribute list resource, through a font-family
 * picker. The available families are loaded once in the constructor. The entry matching the
 * default font name becomes the fallback shown when no resource exists or when the stored font is
 * not in the list. Assigning ThemeResource raises change notifications for every property derived
 * from it, so the add, remove and font-selection paths all refresh the font, the missing-font
 * flags and the error message through that setter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using WPFCommonControls.ViewModels;
using WPFCommonFiles.Fonts;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFElementsRes.Properties;
using Theming.Model;

using static NeverTranslateNS.NeverTranslateClass;

namespace Theming.ViewModels
{
    public class ThemeFontViewModel : ViewModelBase
    {
        private const string _defaultFontName = "Montserrat";
        
        private readonly IFontLoader _fontLoader;
        private readonly ITheme _theme;
        private string _fontResourceName;

        private string _label = string.Empty;
        private HeaderSeparatorItemBase _defaultFont;
        private IThemeResource<ThemeTextAttributeList> _themeResource;
        private ICommand _addFontStyleCommand;
        private ICommand _removeFontStyleCommand;

        public IEnumerable<HeaderSeparatorItemBase> AvailableFontFamilies { get; }
            
        public ThemeFontViewModel(IFontLoader fontLoader, ITheme theme, string fontResourceName)
        {
            if (string.IsNullOrEmpty(fontResourceName))
                throw new ArgumentException(NeverTranslate("fontResourceName cannot be null."));

            _fontLoader = fontLoader ?? throw new ArgumentNullException(nameof(fontLoader));
            _theme = theme ?? throw new ArgumentNullException(nameof(theme));
            _fontResourceName = fontResourceName;
            
            AvailableFontFamilies = _fontLoader.GetAvailableFontFamilies();
            // Null when the default font name is not among the loaded families, in which case
            // FontFamily can also return null.
            _defaultFont = AvailableFontFamilies.FirstOrDefault(afm => afm.StringVal == _defaultFontName);
        }
        
        public string Label
        {
            get => _label;
            set => SetProperty(ref _label, value);
        }
        
        public IThemeResource<ThemeTextAttributeList> ThemeResource
        {
            get => _themeResource;
            set
            {
                if (SetProperty(ref _themeResource, value))
                {
                    NotifyFontChanged();
                }
            }
        }

        public HeaderSeparatorItemBase FontFamily
        {
            get
            {
                if (!HasFontResource)
                    return _defaultFont;

                return GetFontFromAvailableFamilies() ?? _defaultFont;
            }
            set
            {
                // The chosen entry's name is converted to its English family name before it is
                // stored, and the update relies on an existing resource for its name.
                string englishFontName = FontFamilyNameConverter.ToEnglishFontFamily(value.StringVal);
                ThemeResource = _theme.UpdateResource(new ThemeTextAttributeList { FontName = englishFontName }, ThemeResource.Name);
            }
        }

        /// <summary>
        /// With a resource, exactly one of IsFontMissing and HasValidFontFamily is true; without
        /// one, both are false.
        /// </summary>
        public bool IsFontMissing => HasFontResource && !IsFontAvailable;
        
        public bool HasValidFontFamily => HasFontResource && IsFontAvailable;
        
        public string MissingFontErrorMessage
        {
            get
            {
                if (!HasFontResource)
                    return string.Empty;

                // The resource string receives the stored font name as its first argument and a
                // fixed product name as its second.
                return string.Format(Resources.IDS_Theme_Missing_Font, ThemeResource.Value.FontName, "Camtasia");
            }
        }

        bool HasFontResource => ThemeResource != null;
        
        bool IsFontAvailable => GetFontFromAvailableFamilies() != null;
        
        public ICommand AddFontStyleCommand => _addFontStyleCommand ?? (_addFontStyleCommand = new RelayCommand(AddFontStyle, () => true));

        private void AddFontStyle()
        {
            var defaultFontStyle = new ThemeTextAttributeList { FontName = _defaultFontName };
            if (ThemeResource != null)
            {
                ThemeResource = _theme.UpdateResource(defaultFontStyle, ThemeResource.Name);
                // Notifies again explicitly, since the setter raises nothing when the returned
                // resource equals the one already held.
                NotifyFontChanged();
            }
            else
            {
                // Without a resource, a new one is added under the resource name given to the
                // constructor.
                ThemeResource = _theme.AddResource(defaultFontStyle, _fontResourceName);
            }
        }

        public ICommand RemoveFontStyleCommand => _removeFontStyleCommand ?? (_removeFontStyleCommand = new RelayCommand(RemoveFontStyle, () => true));
        
        private void RemoveFontStyle()
        {
            _theme.RemoveResource(ThemeResource);
            ThemeResource = null;
        }
        
        private HeaderSeparatorItemBase GetFontFromAvailableFamilies()
        {
            // Exact, case-sensitive string match of each entry's StringVal against the stored font
            // name.
            return AvailableFontFamilies.FirstOrDefault(afm => afm.StringVal == ThemeResource?.Value?.FontName);
        }

        private void NotifyFontChanged()
        {
            OnPropertyChanged(nameof(FontFamily));
            OnPropertyChanged(nameof(IsFontMissing));
            OnPropertyChanged(nameof(HasValidFontFamily));
            OnPropertyChanged(nameof(MissingFontErrorMessage));
        }
    }
}
