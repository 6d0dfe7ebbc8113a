/*
 * Works out the default visual effects by joining the built-in list with the matching add-on
 * effects. It also lists the .cube files in the add-on LUTs folder and uses each file's name as a
 * filter to write. GenerateDefault rebuilds the folder and writes effects and then filters through
 * the writer's chained calls. ShouldRestoreAll asks the writer whether anything from either set is
 * missing. Both folder paths are fetched once at construction, while the effect and LUT lists are
 * rebuilt on every call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using InteropDependencies.ApplicationInfo;
using InteropDependencies.Effects;
using SystemInterface.IO;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Presets;
using WPFCommonFiles.Services;

namespace WPFCamtasia.Presets
{
    /// <summary>
    /// Default generator for visual effects: the built-ins and the visual add-ons, and a filter for
    /// each colour LUT that ships in the add-on LUTs folder.
    /// </summary>
    public class VisualEffectsDefaultGenerator : IPresetableToolDefaultGenerator
    {
        private readonly IDefaultToolsWriter _defaultToolsWriter;
        private readonly string _defaultVisualEffectsDestinationDirectory;
        private readonly string _colorLutsDirectory;
        private readonly IAddOnLoader<AddOnEffect> _effectAddOnLoader;
        private readonly IDirectory _directory;

        public VisualEffectsDefaultGenerator(IProgramInfoGate programInfoGate, IDefaultToolsWriter defaultToolsWriter, IAddOnLoader<AddOnEffect> effectAddOnLoader, IDirectory directory)
        {
            if (programInfoGate == null)
            {
                throw new ArgumentNullException(nameof(programInfoGate));
            }

            _defaultVisualEffectsDestinationDirectory = programInfoGate.GetFolderForDefaultVisualEffects();
            // Fetched once, like the destination folder; the folder may not exist, which
            // GetColorLutNames allows for.
            _colorLutsDirectory = programInfoGate.GetCamtasiaAddOnLUTsFolder();
            _defaultToolsWriter = defaultToolsWriter ?? throw new ArgumentNullException(nameof(defaultToolsWriter));
            _effectAddOnLoader = effectAddOnLoader ?? throw new ArgumentNullException(nameof(effectAddOnLoader));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
        }

        public void GenerateDefault()
        {
            // The calls are chained in order: the folder is recreated, effects are written, then
            // LUT filters are written into the same folder.
            _defaultToolsWriter
                .RecreateDirectory(_defaultVisualEffectsDestinationDirectory)
                .WriteAllDefaultEffects(_defaultVisualEffectsDestinationDirectory, GetAllDefaultEffects())
                .WriteAllDefaultFilters(_defaultVisualEffectsDestinationDirectory, GetColorLutNames());
        }

        public bool ShouldRestoreAll()
        {
            // ToList lists the LUT folder once, so Any and the missing-filter check see the same
            // names.
            var colorLutNames = GetColorLutNames().ToList();
            return _defaultToolsWriter.AreAnyDefaultEffectsMissing(_defaultVisualEffectsDestinationDirectory, GetAllDefaultEffects())
                || (colorLutNames.Any() && _defaultToolsWriter.AreAnyDefaultFiltersMissing(_defaultVisualEffectsDestinationDirectory, colorLutNames));
        }

        private IEnumerable<EffectDef> GetAllDefaultEffects()
        {
            // Matches the visual category with the effect type, unlike the right-click generator,
            // which uses the click type.
            return EffectCollections.DefaultVisualEffects.Concat(_effectAddOnLoader.AddOns.Where(addOn => addOn.Category == AddOnEffectDefines.VisualCategory && addOn.Type == AddOnEffectDefines.AddOnEffectType));
        }

        private IEnumerable<string> GetColorLutNames()
        {
            // A missing LUTs folder yields no names, so no filters are written and none are
            // required.
            return _directory.Exists(_colorLutsDirectory)
                ? _directory.GetFiles(_colorLutsDirectory, "*.cube").Select(Path.GetFileNameWithoutExtension)
                : Enumerable.Empty<string>();
        }
    }
}
