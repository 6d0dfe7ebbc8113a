using Newtonsoft.Json;

namespace Theming.Model
{
    /// <summary>
    /// Container for a theme's text-specific resources, that will be stored in a theme's text attributes file.
    /// Each property of this class represents a resource to be retrieved from a theme's text attributes file.
    /// </summary>
    public class ThemeTextAttributeList
    {
        /// <summary>
        /// The JSON key read into FontName. If the key is missing, FontName stays null.
        /// </summary>
        private const string jsonFontName = "fontName";

        /// <summary>
        /// Name of theme's default font. This font is used whenever a font has not explicitly been defined in the
        /// uiElements configuration file included in every plugin.
        /// This was added to the resources config instead of UI elements config as the font is theme dependent.
        /// </summary>
        [JsonProperty(PropertyName = jsonFontName)]
        public string FontName { get; set; }
    }
}
