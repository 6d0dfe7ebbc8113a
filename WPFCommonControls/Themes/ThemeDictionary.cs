using System;
using System.Windows;

namespace WPFCommonControls.Themes
{
    /// <summary>
    /// The resources of one application theme. Setting <see cref="ThemeName"/> loads the theme's
    /// colors and brushes from Resources/Themes/Common{ThemeName}ColorDictionary.xaml of this
    /// assembly.
    /// </summary>
    public class ThemeDictionary : ResourceDictionary
    {
        private const string ColorDictionaryPathFormat = "/WPFCommonControls;component/Resources/Themes/Common{0}ColorDictionary.xaml";

        private string _themeName;
        private ResourceDictionary _colorDictionary;

        /// <summary>
        /// The theme's name ("Dark", "Light"); null leaves the dictionary empty.
        /// </summary>
        public string ThemeName
        {
            get => _themeName;
            set
            {
                if (_colorDictionary != null)
                {
                    MergedDictionaries.Remove(_colorDictionary);
                    _colorDictionary = null;
                }

                _themeName = value;
                if (!string.IsNullOrEmpty(value))
                {
                    _colorDictionary = new ResourceDictionary
                    {
                        Source = new Uri(string.Format(ColorDictionaryPathFormat, value), UriKind.Relative)
                    };
                    MergedDictionaries.Add(_colorDictionary);
                }
            }
        }

        public override string ToString() => ThemeName ?? string.Empty;
    }
}
