using System;

namespace InteropDependencies.VoiceNarration
{
    /// <summary>
    /// Raised by the engine when the narration script text changed.
    /// </summary>
    public class UpdateNarrationScriptEventArgs : EventArgs
    {
        public string ScriptText { get; set; }
    }
}
