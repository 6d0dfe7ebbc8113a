namespace WPFCamtasia.ToolPanel.Effects
{
    using System;
    using System.Linq;
    using InteropDependencies;
    using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
    using WPFCommonFiles.Effects;
    using WPFElementsRes.Properties;
    using WPFTimeline.Interfaces;
    using WPFTimeline.ViewModel.EffectViewModel;

    /// <summary>
    /// Provides actions to execute against an effect.
    /// </summary>
    public class EffectControlActions : IEffectControlActions
    {
        private readonly IMediaProvider _mediaProvider;
        private readonly IEffectManager _effectManager;
        private readonly IEditorInterop _editorInterop;

        /// <summary>
        /// Initializes a new instance of the <see cref="EffectControlActions"/>.
        /// </summary>
        /// <param name="mediaProvider">The <see cref="IMediaProvider"/> to use for checking medias.</param>
        /// <param name="effectManager">The <see cref="IEffectManager"/> to use for adding the effect to the selected media.</param>
        /// <param name="editorInterop">The <see cref="IEditorInterop"/> from editor.</param>
        public EffectControlActions(IMediaProvider mediaProvider, IEffectManager effectManager,
            IEditorInterop editorInterop)
        {
            _mediaProvider = mediaProvider ?? throw new ArgumentNullException(nameof(mediaProvider));
            _effectManager = effectManager ?? throw new ArgumentNullException(nameof(effectManager));
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
        }

        public bool CanAddEffectToTimeline(string effectModelName)
        {
            // Adding is allowed when at least one selected media can take this effect, not all of
            // them.
            return IsValidMediaSelected(effectModelName);
        }

        private bool IsValidMediaSelected(string effectModelName)
        {
            var mediaList = _mediaProvider.SelectedMedia();
            // With nothing selected there is nothing to receive the effect.
            if (mediaList.Count == 0)
                return false;

            return mediaList.Any(media => _effectManager.IsValidMediaForEffect(media.MediaId, effectModelName));
        }

        public void AddEffectToTimeline(string effectModelName, string filePath)
        {
            // Add new effect and set EffectBeingAdded flag to wait for media receiving effect to finish adding the effect.
            foreach (ObjectId objId in _effectManager.AddEffectToSelectedMedia(effectModelName, filePath))
            {
                // Each media that got the effect is flagged as still adding it, so it can wait
                // until the add has finished.
                _mediaProvider.MediaFromId(objId).EffectBeingAdded = true;
            }
        }

        public void ChangeEffectDisplayName(string filePath, string newName)
        {
            _editorInterop.ChangeEffectDisplayName(filePath, newName);
        }

        /// <summary>
        /// Menu label for adding an effect to the selected media.
        /// </summary>
        public string MenuAddEffectResource => Resources.IDS_ContextMenu_Add;
    }
}
