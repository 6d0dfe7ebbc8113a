/*
 * Collects the folders where user presets live by asking the program-info gate, once at
 * construction, for seven per-user folders. These cover callouts, audio, cursor, left-click and
 * right-click cursor, behavior and visual effects. The sequence is captured then, so folder paths
 * the gate would report later are not picked up.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using WPFCommonFiles.Interfaces;
using IProgramInfoGate = InteropDependencies.ApplicationInfo.IProgramInfoGate;

namespace WPFCamtasia.Presets
{
    [ExcludeFromCodeCoverage]
    public class PresetDefines : IPresetDefines
    {
        public PresetDefines(IProgramInfoGate programInfoGate)
        {
            // A null gate fails here with ArgumentNullException rather than at the first folder
            // call.
            if(programInfoGate == null) throw new ArgumentNullException("programInfoGate");
            _programInfoGate = programInfoGate;

            UserPresetsFolders = new[]
                                 {
                                     _programInfoGate.GetFolderForUserCallouts(),
                                     _programInfoGate.GetFolderForUserAudioEffects(),
                                     _programInfoGate.GetFolderForUserCursorEffects(),
                                     _programInfoGate.GetFolderForUserLeftClickCursorEffects(),
                                     _programInfoGate.GetFolderForUserRightClickCursorEffects(),
                                     _programInfoGate.GetFolderForUserBehaviorEffects(),
                                     _programInfoGate.GetFolderForUserVisualEffects()
                                 };
        }

        public IEnumerable<string> UserPresetsFolders { get; private set; }

        private readonly IProgramInfoGate _programInfoGate;
    }
}
