/*
 * Writes and checks the default cursor effects in a folder fixed at construction, using the same
 * recreate-then-write and missing-check steps as for behavior effects. The effect list is the
 * built-in cursor effects plus any loaded add-on effects whose Type is "cursor". GenerateDefault
 * and ShouldRestoreAll both build that list through GetAllDefaultEffects, so writing and checking
 * cover the same set.
 */
using InteropDependencies.ApplicationInfo;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Presets;
using WPFCommonFiles.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace WPFCamtasia.Presets
{
    public class CursorEffectsDefaultGenerator : IPresetableToolDefaultGenerator
    {
        private readonly IDefaultToolsWriter _defaultToolsWriter;
        private readonly string _defaultCursorEffectsDestinationDirectory;
        private readonly IAddOnLoader<AddOnEffect> _effectAddOnLoader;

        public CursorEffectsDefaultGenerator(IProgramInfoGate programInfoGate, IDefaultToolsWriter defaultToolsWriter, IAddOnLoader<AddOnEffect> effectAddOnLoader)
        {
            if (programInfoGate == null)
            {
                throw new ArgumentNullException(nameof(programInfoGate));
            }

            _defaultCursorEffectsDestinationDirectory = programInfoGate.GetFolderForDefaultCursorEffects();
            _defaultToolsWriter = defaultToolsWriter ?? throw new ArgumentNullException(nameof(defaultToolsWriter));
            // The loader itself is kept rather than its AddOns, so each call sees the add-ons
            // loaded at that moment.
            _effectAddOnLoader = effectAddOnLoader ?? throw new ArgumentNullException(nameof(effectAddOnLoader));
        }

        public void GenerateDefault()
        {
            _defaultToolsWriter
                .RecreateDirectory(_defaultCursorEffectsDestinationDirectory)
                .WriteAllDefaultEffects(_defaultCursorEffectsDestinationDirectory, GetAllDefaultEffects());
        }

        public bool ShouldRestoreAll()
        {
            return _defaultToolsWriter.AreAnyDefaultEffectsMissing(_defaultCursorEffectsDestinationDirectory, GetAllDefaultEffects());
        }

        /// <summary>
        /// The query is lazy, so AddOns is read only when the writer enumerates it. Except also
        /// yields distinct elements, so duplicate built-in entries are dropped. The match on
        /// "cursor" is case-sensitive: an add-on typed "Cursor" is left out.
        /// </summary>
        private IEnumerable<InteropDependencies.Effects.EffectDef> GetAllDefaultEffects()
        {
            List<InteropDependencies.Effects.EffectDef> deprecatedEffects = new List<InteropDependencies.Effects.EffectDef>();
            return
                EffectCollections.DefaultCursorEffects
                    .Except(deprecatedEffects)
                    .Concat(_effectAddOnLoader.AddOns.Where(addOn => addOn.Type == "cursor"));
        }
    }
}
