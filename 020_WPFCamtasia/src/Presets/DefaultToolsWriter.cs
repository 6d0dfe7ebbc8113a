/*
 * Writes the built-in effects, color filters and dynamic captions for a preset category to disk,
 * and checks whether any of them are missing. Each item gets its own subfolder under a destination
 * root, named after its model name or filter name. The editor interop writes the item file inside
 * that subfolder at a path from the effect path provider. Callers usually chain RecreateDirectory,
 * which empties and recreates the root, with one of the WriteAll methods, since each returns the
 * writer itself. The Are...Missing checks only test whether each expected item file exists, not
 * what it contains.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using InteropDependencies.Effects;
using NeverTranslateNS;
using SharedManagedTypes.IOHelpers;
using SystemInterface.IO;
using WPFCommonFiles.Effects;
using WPFElementsRes.Properties;

namespace WPFCamtasia.Presets
{
    /// <summary>
    /// Keeps no state between calls besides its injected services, so one instance can be handed to
    /// several generators.
    /// </summary>
    public class DefaultToolsWriter : IDefaultToolsWriter
    {
        private readonly IDirectory _directory;
        private readonly IFile _file;
        private readonly IEffectPathProvider _effectPathProvider;
        private readonly IEditorInterop _editorInterop;

        public DefaultToolsWriter(IDirectory directory, IFile file, IEffectPathProvider effectPathProvider, IEditorInterop editorInterop)
        {
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _file = file ?? throw new ArgumentNullException(nameof(file));
            _effectPathProvider = effectPathProvider ?? throw new ArgumentNullException(nameof(effectPathProvider));
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
        }

        /// <summary>
        /// Picks the display name written with a default item. Left- and right-click variants of a
        /// cursor effect share one localized name, so "LeftClickZoom" and "RightClickZoom" both get
        /// the ClickZoom default name. Any model name not listed here falls back to
        /// EffectDisplayNameFinder.FromModelName.
        /// </summary>
        private string DefaultEffectName(string effectModelName)
        {
            // The switch compares strings exactly and case-sensitively, so "leftclickzoom" would
            // take the fallback.
            switch (effectModelName)
            {
                case "LeftClickRings":
                    return Resources.IDS_Effect_Cursor_ClickRings_DefaultName;
                case "LeftClickWarp":
                    return Resources.IDS_Effect_Cursor_ClickWarp_DefaultName;
                case "LeftClickRipple":
                    return Resources.IDS_Effect_Cursor_ClickRipple_DefaultName;
                case "LeftClickTarget":
                    return Resources.IDS_Effect_Cursor_ClickTarget_DefaultName;
                case "LeftClickScope":
                    return Resources.IDS_Effect_Cursor_ClickScope_DefaultName;
                case "LeftClickSound":
                    return Resources.IDS_Effect_Cursor_ClickSound_DefaultName;
                case "LeftClickScaling":
                    return Resources.IDS_Effect_Cursor_ClickScaling_DefaultName;
                case "LeftClickBurst1":
                    return Resources.IDS_Effect_Cursor_ClickBurst1_DefaultName;
                case "LeftClickBurst2":
                    return Resources.IDS_Effect_Cursor_ClickBurst2_DefaultName;
                case "LeftClickBurst3":
                    return Resources.IDS_Effect_Cursor_ClickBurst3_DefaultName;
                case "LeftClickBurst4":
                    return Resources.IDS_Effect_Cursor_ClickBurst4_DefaultName;
                case "LeftClickZoom":
                    return Resources.IDS_Effect_Cursor_ClickZoom_DefaultName;
                case "RightClickRings":
                    return Resources.IDS_Effect_Cursor_ClickRings_DefaultName;
                case "RightClickWarp":
                    return Resources.IDS_Effect_Cursor_ClickWarp_DefaultName;
                case "RightClickRipple":
                    return Resources.IDS_Effect_Cursor_ClickRipple_DefaultName;
                case "RightClickTarget":
                    return Resources.IDS_Effect_Cursor_ClickTarget_DefaultName;
                case "RightClickScope":
                    return Resources.IDS_Effect_Cursor_ClickScope_DefaultName;
                case "RightClickSound":
                    return Resources.IDS_Effect_Cursor_ClickSound_DefaultName;
                case "RightClickScaling":
                    return Resources.IDS_Effect_Cursor_ClickScaling_DefaultName;
                case "RightClickBurst1":
                    return Resources.IDS_Effect_Cursor_ClickBurst1_DefaultName;
                case "RightClickBurst2":
                    return Resources.IDS_Effect_Cursor_ClickBurst2_DefaultName;
                case "RightClickBurst3":
                    return Resources.IDS_Effect_Cursor_ClickBurst3_DefaultName;
                case "RightClickBurst4":
                    return Resources.IDS_Effect_Cursor_ClickBurst4_DefaultName;
                case "RightClickZoom":
                    return Resources.IDS_Effect_Cursor_ClickZoom_DefaultName;
            }

            return EffectDisplayNameFinder.FromModelName(effectModelName);
        }

        /// <summary>
        /// Makes sure the destination root exists and is empty before a full rewrite. A null or
        /// empty path throws ArgumentException before the disk is touched.
        /// </summary>
        public IDefaultToolsWriter RecreateDirectory(string defaultEffectsDestinationPath)
        {
            if (string.IsNullOrEmpty(defaultEffectsDestinationPath))
            {
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("defaultEffectsDestinationPath should not be null or empty"));
            }

            // Only a folder with content is deleted, recursively with its subfolders; an existing
            // empty folder is kept as is and passed straight to CreateDirectory.
            if (_directory.ContainsDirectoriesOrFiles(defaultEffectsDestinationPath))
            {
                _directory.Delete(defaultEffectsDestinationPath, true);
            }

            _directory.CreateDirectory(defaultEffectsDestinationPath);

            // Returning this lets a generator chain the write, as in
            // RecreateDirectory(path).WriteAllDefaultEffects(path, effects).
            return this;
        }

        /// <summary>
        /// Writes one default effect per definition. For a model name "Blur" and the
        /// EffectPathProvider in this document, it creates the subfolder root\Blur, then has the
        /// interop write root\Blur\effect.json with the name from DefaultEffectName.
        /// </summary>
        public IDefaultToolsWriter WriteAllDefaultEffects(string defaultEffectsDestinationPath, IEnumerable<EffectDef> defaultEffects)
        {
            ValidateInputParameters(defaultEffectsDestinationPath, defaultEffects);

            foreach (var defaultEffect in defaultEffects)
            {
                // The subfolder is created before the file path is handed to the interop, so the
                // interop gets a path whose folder already exists.
                _directory.CreateDirectory(_effectPathProvider.CreateEffectSubfolderPath(defaultEffectsDestinationPath, defaultEffect.ModelName));
                var defaultEffectDestinationFilePath = _effectPathProvider.CreateEffectFilePath(defaultEffectsDestinationPath, defaultEffect.ModelName);
                _editorInterop.MakeDefaultEffect(defaultEffectDestinationFilePath, defaultEffect.ModelName, DefaultEffectName(defaultEffect.ModelName));
            }

            return this;
        }

        /// <summary>
        /// Writes one default color filter per name, using the name as both the folder name and the
        /// display name. It runs no argument checks: an empty list writes nothing, and a null list
        /// throws when the foreach starts.
        /// </summary>
        public IDefaultToolsWriter WriteAllDefaultFilters(string defaultEffectsDestinationPath, IEnumerable<string> colorLutNames)
        {
            foreach (var name in colorLutNames)
            {
                _directory.CreateDirectory(_effectPathProvider.CreateEffectSubfolderPath(defaultEffectsDestinationPath, name));
                var dstFilePath = _effectPathProvider.CreateEffectFilePath(defaultEffectsDestinationPath, name);
                _editorInterop.MakeDefaultFilter(dstFilePath, name, name);
            }

            return this;
        }

        /// <summary>
        /// Same flow as WriteAllDefaultEffects, but through MakeDefaultDynamicCaption. Caption
        /// names go through DefaultEffectName, so they reach the fallback unless they match a
        /// cursor model name.
        /// </summary>
        public IDefaultToolsWriter WriteAllDefaultDynamicCaptions(string defaultDynamicCaptionsDestinationPath, IEnumerable<EffectDef> defaultDynamicCaptions)
        {
            ValidateInputParameters(defaultDynamicCaptionsDestinationPath, defaultDynamicCaptions);

            foreach (var captionDef in defaultDynamicCaptions)
            {
                _directory.CreateDirectory(_effectPathProvider.CreateEffectSubfolderPath(defaultDynamicCaptionsDestinationPath, captionDef.ModelName));
                var captionPath = _effectPathProvider.CreateEffectFilePath(defaultDynamicCaptionsDestinationPath, captionDef.ModelName);
                _editorInterop.MakeDefaultDynamicCaption(captionPath, captionDef.ModelName, DefaultEffectName(captionDef.ModelName));
            }

            return this;
        }

        /// <summary>
        /// Returns true at the first definition whose item file is absent, because Any stops there.
        /// A null or empty list throws instead of returning false.
        /// </summary>
        public bool AreAnyDefaultEffectsMissing(string defaultEffectsDestinationPath, IEnumerable<EffectDef> defaultEffects)
        {
            ValidateInputParameters(defaultEffectsDestinationPath, defaultEffects);

            return defaultEffects.Any(de => !_file.Exists(_effectPathProvider.CreateEffectFilePath(defaultEffectsDestinationPath, de.ModelName)));
        }

        /// <summary>
        /// Same check for filters keyed by plain names. The validation is written inline because
        /// ValidateInputParameters only accepts EffectDef sequences.
        /// </summary>
        public bool AreAnyDefaultFiltersMissing(string defaultEffectsDestinationPath, IEnumerable<string> defaultFilterNames)
        {
            if (string.IsNullOrEmpty(defaultEffectsDestinationPath))
            {
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("defaultEffectsDestinationPath should not be null or empty"));
            }

            if (defaultFilterNames == null || !defaultFilterNames.Any())
            {
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("defaultFilterNames should not be null or empty"));
            }

            return defaultFilterNames.Any(dfn => !_file.Exists(_effectPathProvider.CreateEffectFilePath(defaultEffectsDestinationPath, dfn)));
        }

        /// <summary>
        /// Shared guard for the EffectDef-based methods. Any() enumerates the sequence here and the
        /// caller enumerates it again, so a lazily built sequence, such as a concatenated list from
        /// a generator, is evaluated twice.
        /// </summary>
        private void ValidateInputParameters(string defaultEffectsDestinationPath, IEnumerable<EffectDef> defaultEffects)
        {
            if (string.IsNullOrEmpty(defaultEffectsDestinationPath))
            {
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("defaultEffectsDestinationPath should not be null or empty"));
            }

            if (defaultEffects == null || !defaultEffects.Any())
            {
                throw new ArgumentException(NeverTranslateClass.NeverTranslate("defaultEffects should not be null or empty"));
            }
        }
    }
}
