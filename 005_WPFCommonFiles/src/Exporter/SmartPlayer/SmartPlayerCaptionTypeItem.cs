/*
 * Wraps a SmartPlayerCaptionType so a selection list can show it by its localized label, covering
 * closed, burned and under-video captions; ToString throws NotImplementedException for any other
 * value. CaptionStyle is saved to JSON as the member name through StringEnumConverter, so stored
 * settings don't depend on the enum's numbering.
 */
using System;
using System.ComponentModel;
using WPFElementsRes.Properties;
using Resources = WPFElementsRes.Properties.Resources;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using SmartPlayerCaptionType = InteropDependencies.Production.SmartPlayerCaptionType;

namespace WPFCommonFiles.Exporter.SmartPlayer
{
    public class SmartPlayerCaptionTypeItem
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public SmartPlayerCaptionType CaptionStyle { get; set; }

        private string DisplayName()
        {
            switch (CaptionStyle)
            {
                case SmartPlayerCaptionType.ClosedCaptions:
                    return Resources.IDS_Smart_Player_Options_Dialog_Option_Closed_Captions;
                case SmartPlayerCaptionType.BurnedCaptions:
                    return Resources.IDS_Smart_Player_Options_Dialog_Option_Burned_Captions;
                case SmartPlayerCaptionType.UnderVideoCaptions:
                    return Resources.IDS_Smart_Player_Options_Dialog_Option_Under_Video_Captions;
                default:
                    // ToString has no fallback label, so an unlisted value fails wherever the item
                    // is shown.
                    throw new NotImplementedException();
            }
        }

        public override string ToString()
        {
            return DisplayName();

        }
    }
}
