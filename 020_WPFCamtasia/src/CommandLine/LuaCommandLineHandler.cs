/*
 * Hands the whole argument set to the debug menu view model to run a Lua script. It claims the
 * args whenever a script command or log file is present, ignoring file name and action. As a
 * non-media handler, it is tried ahead of the media handlers.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using WPFCamtasia.ViewModel;
using WPFCommonFiles.CommandLine;

namespace WPFCamtasia.CommandLine
{
    [ExcludeFromCodeCoverage]
    public class LuaCommandLineHandler : ICommandLineHandler
    {
        private readonly IDebugMenuViewModel _debugMenuViewModel;

        public LuaCommandLineHandler(IDebugMenuViewModel debugMenuViewModel)
        {
            _debugMenuViewModel = debugMenuViewModel ?? throw new ArgumentNullException(nameof(debugMenuViewModel));
        }

        public bool ShouldBringWindowToFront => true;

        public bool CanHandleCommandLine(CommandLineArgs args)
        {
            return !string.IsNullOrEmpty(args.ScriptCommand) || !string.IsNullOrEmpty(args.ScriptLogFile);
        }

        public void HandleCommandLine(CommandLineArgs args)
        {
            _debugMenuViewModel.RunCommandLineLua(args);
        }
    }
}
