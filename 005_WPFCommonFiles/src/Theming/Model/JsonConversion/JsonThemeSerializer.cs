/*
 * Converts themes to and from indented JSON with Json.NET. Deserializing returns null when the
 * JSON is malformed or yields no object. Otherwise a pass restores links that the JSON does not
 * carry: known settings are added, and every resource and tag is told which setting collection
 * holds it.
 */
using Newtonsoft.Json;

namespace Theming.Model.JsonConversion
{
    public class JsonThemeSerializer : IThemeSerializer
    {
        public string SerializeTheme(ITheme theme)
        {
            return JsonConvert.SerializeObject(theme, Formatting.Indented);
        }

        public ITheme DeserializeTheme(string serializedTheme)
        {
            Theme theme;
            // Only JsonException is turned into null; other exceptions propagate to the caller.
            try
            {
                theme = JsonConvert.DeserializeObject<Theme>(serializedTheme);
            }
            catch (JsonException)
            {
                return null;
            }
            if (theme == null)
                return null;
            PostDeserializeDependencyPass(theme);
            return theme;
        }
        private void PostDeserializeDependencyPass(Theme theme)
        {
            theme.AddKnownSettingsToThemeSettingsList();
            // dynamic lets the loop reach Resources and Tags on each setting whatever its concrete
            // type, with the members resolved at run time.
            foreach (dynamic themeSetting in theme.ThemeSettings)
            {
                foreach (var resource in themeSetting.Resources)
                    resource.AddParentThemeSettingCollectionDependency(themeSetting);
                foreach (var tag in themeSetting.Tags)
                    tag.AddParentThemeSettingCollectionDependency(themeSetting);
            }
        }
    }
}
