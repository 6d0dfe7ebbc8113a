namespace WPFCamtasia.ToolPanel.Effects
{
    using System;
    using InteropDependencies;
    using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
    using WPFCommonFiles.Effects;
    using WPFElementsRes.Properties;

    /// <summary>
    /// Provides actions to execute against dynamic captions.
    /// </summary>
    public class DynamicCaptionControlActions : IEffectControlActions
    {
        private readonly IEditorInterop _editorInterop;
        private readonly WPFTimeline.Playhead.IPlayheadViewModel _playheadViewModel;

        /// <summary>
        /// Initializes a new instance of the <see cref="DynamicCaptionControlActions"/>.
        /// </summary>
        /// <param name="editorInterop">The <see cref="IEditorInterop"/> from editor.</param>
        /// <param name="playheadViewModel">The <see cref="WPFTimeline.Playhead.IPlayheadViewModel"/> to access the current
        /// time for supporting editor operations.</param>
        public DynamicCaptionControlActions(IEditorInterop editorInterop,
            WPFTimeline.Playhead.IPlayheadViewModel playheadViewModel)
        {
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _playheadViewModel = playheadViewModel ?? throw new ArgumentNullException(nameof(playheadViewModel));
        }

        /// <summary>
        /// Dynamic captions need no selected media, so adding is always allowed.
        /// </summary>
        public bool CanAddEffectToTimeline(string effectModelName)
        {
            return true;
        }

        public void AddEffectToTimeline(string effectModelName, string filePath)
        {
            // The caption is placed at the current playhead time; the ObjectId cast from -1 is
            // passed in place of a specific object.
            _editorInterop.GetDynamicCaptionGate().AddDynamicCaptionVisualizerCallout((ObjectId)(-1), _playheadViewModel.CurrentTime, filePath);
        }

        /// <summary>
        /// Renames through the dynamic caption path of the editor, not the general effect rename.
        /// </summary>
        public void ChangeEffectDisplayName(string filePath, string newName)
        {
            _editorInterop.ChangeDynamicCaptionDisplayName(filePath, newName);
        }

        /// <summary>
        /// Dynamic captions use the Add to Timeline menu text, while ordinary effects use the
        /// shorter Add label.
        /// </summary>
        public string MenuAddEffectResource => Resources.IDS_Menu_Add_To_Timeline;
    }
}
