/*
 * Wraps the start thumbnail option so a list can bind to it, with ToString giving a localized
 * label for each choice.
 */
using System;
using InteropDependencies.Production;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Prism.Mvvm;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Exporter.SmartPlayer
{
    public class SmartPlayerStartThumbnailOptionItem : BindableBase
    {
        /// <summary>
        /// Stored in JSON as the enum member name.
        /// </summary>
        [JsonConverter(typeof(StringEnumConverter))]
        public SmartPlayerStartThumbnailOption ThumbnailOption { get; set; }
        /// <summary>
        /// Auto and Custom each map to their own resource label. Any other value throws
        /// NotImplementedException, and so does ToString.
        /// </summary>
        private string DisplayName()
        {
            string result;

            switch (ThumbnailOption)
            {
                case SmartPlayerStartThumbnailOption.Auto:
                {
                    result = Resources.IDS_Smart_Player_Options_Dialog_Option_Automatic;
                    break;
                }
                case SmartPlayerStartThumbnailOption.Custom:
                {
                    result = Resources.IDS_Smart_Player_Options_Dialog_Option_Choose_File;
                    break;
                }
                default:
                {
                    throw new NotImplementedException();
                }
            }

            return result;
        }
        /// <summary>
        /// List controls without an item template use this text for each entry.
        /// </summary>
        public override string ToString()
        {
            return DisplayName();
        }
    }
}
