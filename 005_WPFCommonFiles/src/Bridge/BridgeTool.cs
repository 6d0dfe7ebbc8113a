/*
 * Wraps one bridge tool option with an enabled flag and maps it to localized resource strings for
 * its name, full tooltip and simple tooltip. Options not listed map to empty strings. The popup
 * view model is built once in the constructor from the full tooltip, since Option and IsEnabled
 * cannot change afterwards.
 */
using WPFCommonFiles.UI;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.Bridge
{
    public class BridgeTool
    {
        public BridgeTool(BridgeToolOption option, bool isEnabled = true)
        {
            Option = option;
            IsEnabled = isEnabled;
            // Must run after IsEnabled is set, because the Filters tooltip reads it.
            RebuildTooltips();
        }

        public BridgeToolOption Option { get; }
        /// <summary>
        /// Name and both tooltip strings are looked up again on every read.
        /// </summary>
        public string Name => ToName();
        public string SimpleToolTip => ToSimpleToolTip();
        public string ToolTip => ToToolTip();
        public bool IsEnabled { get; } = true;
        public TooltipPopupViewModel BorderContentToolTipVM
        {
            get;
            private set;
        }

        private void RebuildTooltips()
        {
            // Takes a snapshot of ToolTip, which stays valid because nothing it depends on can
            // change.
            BorderContentToolTipVM = new TooltipPopupViewModel()
            {
                ToolTip = ToolTip
            };
        }

        private string ToName() => Option switch
        {
            BridgeToolOption.Layout => Resources.IDS_Bridge_Tool_Layout,
            BridgeToolOption.Background => Resources.IDS_Bridge_Tool_Background,
            BridgeToolOption.Effects => Resources.IDS_Bridge_Tool_Effects,
            BridgeToolOption.CameraEffects => Resources.IDS_Bridge_Tool_Camera_Effects,
            BridgeToolOption.ScreenEffects => Resources.IDS_Bridge_Tool_Screen_Effects,
            BridgeToolOption.Filters => Resources.IDS_Bridge_Tool_Filters,
            BridgeToolOption.Look => Resources.IDS_Bridge_Tool_Look,
            _ => string.Empty
        };

        /// <summary>
        /// Filters is the only option whose tooltip depends on IsEnabled, choosing the disabled
        /// text when the tool is off.
        /// </summary>
        private string ToToolTip() => Option switch
        {
            BridgeToolOption.Layout => Resources.IDS_Bridge_Tab_Layouts_Tooltip,
            BridgeToolOption.Background => Resources.IDS_Bridge_Tab_Backgrounds_Tooltip,
            BridgeToolOption.Effects => Resources.IDS_Bridge_Tab_Effects_Tooltip,
            BridgeToolOption.CameraEffects => Resources.IDS_Bridge_Tab_CameraEffects_Tooltip,
            BridgeToolOption.ScreenEffects => Resources.IDS_Bridge_Tab_ScreenEffects_Tooltip,
            BridgeToolOption.Filters => IsEnabled ? Resources.IDS_Bridge_Tab_Filters_Tooltip : Resources.IDS_Bridge_Tab_Filters_Disabled_Tooltip,
            BridgeToolOption.Look => Resources.IDS_Bridge_Tab_Look_Tooltip,
            _ => string.Empty
        };

        private string ToSimpleToolTip() => Option switch
        {
            BridgeToolOption.Layout => Resources.IDS_Bridge_Tab_Layouts_Simple_Tooltip,
            BridgeToolOption.Background => Resources.IDS_Bridge_Tab_Backgrounds_Simple_Tooltip,
            BridgeToolOption.Effects => Resources.IDS_Bridge_Tab_Effects_Simple_Tooltip,
            BridgeToolOption.CameraEffects => Resources.IDS_Bridge_Tab_Camera_Simple_Tooltip,
            BridgeToolOption.ScreenEffects => Resources.IDS_Bridge_Tab_Screen_Simple_Tooltip,
            BridgeToolOption.Filters => Resources.IDS_Bridge_Tab_Filters_Simple_Tooltip,
            BridgeToolOption.Look => Resources.IDS_Bridge_Tab_Look_Simple_Tooltip,
            _ => string.Empty
        };
    }
}
