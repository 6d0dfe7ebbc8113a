// Stand-in for the native engine's captions and speech-to-text gates and its command combiner: the
// engine makes no captions and recognizes no speech, so those gates never become ready (the editor's
// captions wait for their GateReady) and no caption file is imported, no media has a transcript and no dynamic caption is selected or made (a
// dynamic caption style applied makes none); the combiner keeps whether the commands that follow are folded
// into one undo step.
using System.Collections.Generic;
using InteropDependencies;
using InteropDependencies.Project;
using WPFCommonFiles.DataTypes;

namespace Editor
{
    /// <summary>
    /// What the captions, speech-to-text and dynamic caption gates (through <see cref="GateProxy"/>) answer.
    /// </summary>
    public class CaptionsEngine
    {
        public bool IsReady => false;

        public bool HasCaptions() => false;

        public bool IsUIUpdating() => false;

        /// <summary>
        /// A caption file is not imported, as the engine makes no captions.
        /// </summary>
        public bool ImportCaptions(string filePath) => false;

        public bool HasSelectedAudioMedia() => false;

        /// <summary>
        /// The dynamic caption gate's: the engine makes no dynamic captions, so none is selected.
        /// </summary>
        public bool IsDynamicCaptionSelected() => false;

        public bool MediaHasTranscript(ObjectId mediaId) => false;

        /// <summary>
        /// The engine makes no dynamic caption, so a style applied makes no media.
        /// </summary>
        public CreatedObjectIds AddDynamicCaptionVisualizerCallout(ObjectId trackId, long time, string filePath) => new CreatedObjectIds();
    }

    public class ControlCommandCombiner : IControlCommandCombiner
    {
        public bool IsCombining { get; private set; }

        public void BeginCommandCombining() => IsCombining = true;

        public void EndCommandCombining(bool discardCommands) => IsCombining = false;
    }
}
