/*
 * Debug menu toggles for an FPS overlay and two pretend states, plus running command-line Lua.
 */
using WPFCommonFiles.CommandLine;

namespace WPFCamtasia.ViewModel
{
    public interface IDebugMenuViewModel
    {
        bool ShowFPSOverlay { get; set; }
        bool PretendOffline { get; set; }
        bool PretendAudiateUninstalled { get; set; }
        void RunCommandLineLua(CommandLineArgs commands);
    }
}
