/*
 * Wraps a SmartPlayerAfterVideoOption so a selection list can show it by its localized label.
 * ToString returns the resource string for the four handled values and throws
 * NotImplementedException for any other. Option is written to JSON as the enum member name rather
 * than a number.
 */
using System;
using System.ComponentModel;
using WPFElementsRes.Properties;
using Resources = WPFElementsRes.Properties.Resources;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using SmartPlayerAfterVideoOption = InteropDependencies.Production.SmartPlayerAfterVideoOption;

namespace WPFCommonFiles.Exporter.SmartPlayer
{
    public class SmartPlayerAfterVideoOptionItem
    {
        [JsonConverter(typeof(StringEnumConverter))]
        public SmartPlayerAfterVideoOption Option { get; set; }

        private string DisplayName()
        {
            switch (Option)
            {
                case SmartPlayerAfterVideoOption.StopWithReplayButton:
                     return Resources.IDS_Smart_Player_Options_Dialog_Option_Stop_With_Replay;
                case SmartPlayerAfterVideoOption.Stop:
                    return Resources.IDS_Smart_Player_Options_Dialog_Option_Stop;
                case SmartPlayerAfterVideoOption.LoopPlayback:
                    return Resources.IDS_Smart_Player_Options_Dialog_Option_Loop_Playback;
                case SmartPlayerAfterVideoOption.GoToUrl:
                    return Resources.IDS_Smart_Player_Options_Dialog_Option_Go_To_URL;
                default:
                    // An enum value added without a label here makes ToString throw wherever the
                    // item is displayed.
                    throw new NotImplementedException();
            }
        }

        public override string ToString()
        {
            return DisplayName();
        }
    }
}
