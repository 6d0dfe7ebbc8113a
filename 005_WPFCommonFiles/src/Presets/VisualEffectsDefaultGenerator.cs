using System;
using System.IO;
using System.Linq;

using SystemInterface.IO;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;

namespace WPFCommonFiles.Presets
{
    public class VisualEffectsDefaultGenerator : IPresetableToolDefaultGenerator
    {
        private readonly IDirectory _directory;
        private readonly IFile _file;
        private readonly IEditorInterop _editorInterop;

        /// <summary>
        /// The folder is asked for through the interop on every access instead of being kept from
        /// construction.
        /// </summary>
        private string DefaultVisualEffectsDestinationDirectory => _editorInterop.GetProgramInfoGate().GetFolderForDefaultVisualEffects();

        public VisualEffectsDefaultGenerator(IDirectory directory, IFile file, IEditorInterop editorInterop)
        {
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
        }

        /// <summary>
        /// Writes the current set of visual effects as the default set of visual effects.
        /// </summary>
        public void GenerateDefault()
            => WriteAllDefaultVisualEffects();

        /// <summary>
        /// Writes all visual effects from EffectCollections.VisualEffects to the
        /// default visual effects directory.
        /// </summary>
        private void WriteAllDefaultVisualEffects()
        {
            // Existing defaults are wiped first so effect files no longer in the collection are
            // removed.
            if (IsDirectoryNotEmpty(DefaultVisualEffectsDestinationDirectory))
            {
                _directory.Delete(DefaultVisualEffectsDestinationDirectory, true);
            }

            _directory.CreateDirectory(DefaultVisualEffectsDestinationDirectory);

            foreach (EffectData effectData in EffectCollections.VisualEffects)
            {
                string destPath = Path.Combine(DefaultVisualEffectsDestinationDirectory, effectData.FileName);
                // The interop writes each effect file itself; nothing is copied from a source
                // folder, so no source check is made.
                _editorInterop.MakeDefaultVisualEffect(destPath, effectData.Type);
            }
        }

        /// <summary>
        /// Returns a boolean value indicating if the current visual effects don't match the
        /// ones in EffectCollections.VisualEffects.
        /// </summary>
        /// <returns>Returns true if the visual effects don't match, false otherwise</returns>
        public bool ShouldRestoreAll()
        {
            // Only missing expected files count; extra files in the folder never trigger a
            // restore.
            return EffectCollections.VisualEffects.Any((ve) => !_file.Exists(Path.Combine(DefaultVisualEffectsDestinationDirectory, ve.FileName)));
        }

        /// <summary>
        /// Returns whether or not the specified directory exists and contains files.
        /// </summary>
        private bool IsDirectoryNotEmpty(string directoryPath)
            => _directory.Exists(directoryPath) && _directory.GetFiles(directoryPath).Any();
    }
}
