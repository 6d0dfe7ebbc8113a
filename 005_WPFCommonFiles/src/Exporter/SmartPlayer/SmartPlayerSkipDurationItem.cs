/*
 * Wraps a skip length in seconds and displays it through a localized format string that takes the
 * number as its argument.
 */
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Exporter.SmartPlayer
{
    public class SmartPlayerSkipDurationItem
    {
        public int SkipDuration { get; set; }
        private string DisplayName()
        {
            return string.Format(Resources.IDS_Smart_Player_Options_Dialog_Option_Duration_Seconds, SkipDuration);
        }
        public override string ToString()
        {
            return DisplayName();
        }
    }
}
