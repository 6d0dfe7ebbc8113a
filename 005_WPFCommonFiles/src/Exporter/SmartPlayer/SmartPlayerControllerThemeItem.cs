using System;
using InteropDependencies.Production;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Exporter.SmartPlayer
{
    /// <summary>
    /// Wrapper around EmbedColorTheme to allow XAML binding.
    /// Also helps us avoid adding too many string resources since we're just talking about dark and light colors.
    /// </summary>
    public class SmartPlayerControllerThemeItem
    {
        /// <summary>
        /// Saved as the enum member name rather than its number, so renumbering the enum doesn't
        /// change how stored settings read back.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public SmartPlayerControllerTheme Theme { get; set; }
        private string DisplayName()
        {
            switch (Theme)
            {
                case SmartPlayerControllerTheme.Dusk:
                    {
                        return Resources.IDS_Smart_Player_Options_Dialog_Option_Dusk;
                    }
                case SmartPlayerControllerTheme.Dawn:
                    {
                        return Resources.IDS_Smart_Player_Options_Dialog_Option_Dawn;
                    }
                // Any theme other than Dusk or Dawn throws here, and so does ToString.
                default:
                    {
                        throw new NotImplementedException();
                    }
            }
        }
        /// <summary>
        /// A list with no item template shows this text.
        /// </summary>
        public override string ToString()
        {
            return DisplayName();
        }
    }
}
