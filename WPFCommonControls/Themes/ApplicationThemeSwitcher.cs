using System.Collections.ObjectModel;
using System.Windows;

namespace WPFCommonControls.Themes
{
    /// <summary>
    /// Holds the application's themes and puts the current one into the application's resources.
    /// </summary>
    public class ApplicationThemeSwitcher
    {
        private ThemeDictionary _currentTheme;

        private ApplicationThemeSwitcher()
        {
            AvailableThemes = new ObservableCollection<ThemeDictionary>
            {
                new ThemeDictionary { ThemeName = "Dark" },
                new ThemeDictionary { ThemeName = "Light" }
            };
        }

        public static ApplicationThemeSwitcher Instance { get; } = new ApplicationThemeSwitcher();

        /// <summary>
        /// The themes in the order the preferences list them; a theme's index is the one stored
        /// in the settings.
        /// </summary>
        public ObservableCollection<ThemeDictionary> AvailableThemes { get; }

        /// <summary>
        /// The theme merged into the application's resources; null until one is set. Setting it
        /// replaces the previous theme, so DynamicResource lookups switch to the new one.
        /// </summary>
        public ThemeDictionary CurrentTheme
        {
            get => _currentTheme;
            set
            {
                if (ReferenceEquals(_currentTheme, value))
                {
                    return;
                }

                var mergedDictionaries = Application.Current?.Resources.MergedDictionaries;
                if (mergedDictionaries != null)
                {
                    if (_currentTheme != null)
                    {
                        mergedDictionaries.Remove(_currentTheme);
                    }

                    if (value != null)
                    {
                        mergedDictionaries.Add(value);
                    }
                }

                _currentTheme = value;
            }
        }
    }
}
