/*
 * Writes the default effect and filter preset files into a destination folder and checks whether
 * any of them are missing. Each effect or filter name gets its own subfolder and file path from
 * the effect path provider, and the editor interop writes the file itself. The write methods
 * return the writer, so a caller can chain RecreateDirectory, WriteAllDefaultEffects and
 * WriteAllDefaultFilters. Calling RecreateDirectory first starts the writes from an empty folder.
 * File system access goes through the injected directory and file wrappers.
 */
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using InteropDependencies.Effects;
using SharedManagedTypes.IOHelpers;
using System;
using System.Collections.Generic;
using System.Linq;
using SystemInterface.IO;
using WPFCommonFiles.Effects;
using NeverTranslateNS;

namespace WPFCamtasia.Presets
{
    public class DefaultEffectsWriter : IDefaultEffectsWriter
    {
        private readonly IDirectory _directory;
        private readonly IFile _file;
        private readonly IEffectPathProvider _effectPathProvider;
        private readonly IEditorInterop _editorInterop;

        public DefaultEffectsWriter(IDirectory directory, IFile file,
            IEffectPathProvider effectPathProvider, IEditorInterop editorInterop)
        {
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _effectPathProvider = effectPathProvider ?? throw new ArgumentNullException(nameof(effectPathProvider));
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
        }

        /// <summary>
        /// Throws on a null or empty path. Otherwise the folder is deleted recursively only when it
        /// holds something, then created, so it ends up existing and empty.
        /// </summary>
        public IDefaultEffectsWriter RecreateDirectory(string defaultEffectsDestinationPath)
        {
            if (string.IsNullOrEmpty(defaultEffectsDestinationPath))
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("defaultEffectsDestinationPath should not be null or empty"));

            if (_directory.ContainsDirectoriesOrFiles(defaultEffectsDestinationPath))
            {
                _directory.Delete(defaultEffectsDestinationPath, recursive: true);
            }

            _directory.CreateDirectory(defaultEffectsDestinationPath);

            return this;
        }

        public IDefaultEffectsWriter WriteAllDefaultEffects(string defaultEffectsDestinationPath,
            IEnumerable<EffectDef> defaultEffects)
        {
            // Throws before anything is written if the path is null or empty, or if the effect
            // list is null or empty.
            ValidateInputParameters(defaultEffectsDestinationPath, defaultEffects);

            foreach (var def in defaultEffects)
            {
                // The subfolder is created before the file path is built, so the interop has a
                // folder to write into.
                _directory.CreateDirectory(_effectPathProvider.CreateEffectSubfolderPath(defaultEffectsDestinationPath, def.ModelName));
                var file = _effectPathProvider.CreateEffectFilePath(defaultEffectsDestinationPath, def.ModelName);
                // The display name is looked up from the model name. The model name alone decides
                // both the subfolder and the file path.
                _editorInterop.MakeDefaultEffect(file, def.ModelName, EffectDisplayNameFinder.FromModelName(def.ModelName));
            }

            return this;
        }

        /// <summary>
        /// Each color LUT name serves as the folder key, the model name and the display name of its
        /// filter.
        /// </summary>
        public IDefaultEffectsWriter WriteAllDefaultFilters(string defaultEffectsDestinationPath,
            IEnumerable<string> colorLutNames)
        {
            foreach (var colorLutName in colorLutNames)
            {
                _directory.CreateDirectory(_effectPathProvider.CreateEffectSubfolderPath(defaultEffectsDestinationPath, colorLutName));
                var file = _effectPathProvider.CreateEffectFilePath(defaultEffectsDestinationPath, colorLutName);
                _editorInterop.MakeDefaultFilter(file, colorLutName, colorLutName);
            }

            return this;
        }

        /// <summary>
        /// Only checks whether each file exists, not what it contains. Returns true at the first
        /// effect whose file is absent.
        /// </summary>
        public bool AreAnyDefaultEffectsMissing(string defaultEffectsDestinationPath,
            IEnumerable<EffectDef> defaultEffects)
        {
            ValidateInputParameters(defaultEffectsDestinationPath, defaultEffects);

            return defaultEffects.Any(de => !_file.Exists(_effectPathProvider.CreateEffectFilePath(defaultEffectsDestinationPath, de.ModelName)));
        }

        public bool AreAnyDefaultFiltersMissing(string defaultEffectsDestinationPath, IEnumerable<string> defaultFilterNames)
        {
            if (string.IsNullOrEmpty(defaultEffectsDestinationPath))
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("defaultEffectsDestinationPath should not be null or empty"));

            // An empty name list throws here rather than returning false.
            if (defaultFilterNames == null || !defaultFilterNames.Any())
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("defaultFilterNames should not be null or empty"));

            return defaultFilterNames.Any(dfn =>
                    !_file.Exists(_effectPathProvider.
                        CreateEffectFilePath(defaultEffectsDestinationPath, dfn)));
        }

        /// <summary>
        /// Shared by the effect methods. Calling Any starts enumerating the sequence, and the
        /// callers then enumerate it again.
        /// </summary>
        private void ValidateInputParameters(string defaultEffectsDestinationPath, IEnumerable<EffectDef> defaultEffects)
        {
            if (string.IsNullOrEmpty(defaultEffectsDestinationPath))
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("defaultEffectsDestinationPath should not be null or empty"));

            if (defaultEffects == null || !defaultEffects.Any())
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("defaultEffects should not be null or empty"));
        }
    }
}
