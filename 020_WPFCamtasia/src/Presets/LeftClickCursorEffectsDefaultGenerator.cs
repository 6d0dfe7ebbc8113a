/*
 * Produces the default left-click cursor effects: the built-in list plus any add-on effects tagged
 * as left clicks. GenerateDefault wipes and rewrites the target folder through the shared tools
 * writer. ShouldRestoreAll reports whether any expected effect file is missing from that folder.
 */
using System.Collections.Generic;
using System.Linq;
using InteropDependencies;
using InteropDependencies.ApplicationInfo;
using InteropDependencies.Effects;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Presets;
using WPFCommonFiles.Services;

namespace WPFCamtasia.Presets
{
    public class LeftClickCursorEffectsDefaultGenerator : IPresetableToolDefaultGenerator
    {
        private readonly IDefaultToolsWriter _defaultToolsWriter;
        private readonly string _defaultLeftClickCursorEffectsDestinationDirectory;
        private readonly IAddOnLoader<AddOnEffect> _effectAddOnLoader;

        public LeftClickCursorEffectsDefaultGenerator(IProgramInfoGate programInfoGate, IDefaultToolsWriter defaultToolsWriter, IAddOnLoader<AddOnEffect> effectAddOnLoader)
        {
            if (programInfoGate == null)
            {
                throw new System.ArgumentNullException(nameof(programInfoGate));
            }

            // The folder is resolved once, at construction, unlike the dynamic-captions generator,
            // which asks program info on every access.
            _defaultLeftClickCursorEffectsDestinationDirectory = programInfoGate.GetFolderForDefaultLeftClickCursorEffects();
            _defaultToolsWriter = defaultToolsWriter ?? throw new System.ArgumentNullException(nameof(defaultToolsWriter));
            _effectAddOnLoader = effectAddOnLoader ?? throw new System.ArgumentNullException(nameof(effectAddOnLoader));
        }

        public void GenerateDefault()
        {
            _defaultToolsWriter.RecreateDirectory(_defaultLeftClickCursorEffectsDestinationDirectory).
                                WriteAllDefaultEffects(_defaultLeftClickCursorEffectsDestinationDirectory, GetAllDefaultEffects());
        }

        public bool ShouldRestoreAll()
        {
            return _defaultToolsWriter.AreAnyDefaultEffectsMissing(_defaultLeftClickCursorEffectsDestinationDirectory, GetAllDefaultEffects());
        }

        private IEnumerable<EffectDef> GetAllDefaultEffects()
        {
            // Concat is lazy, so the add-on list is read again on each enumeration. AddOnEffect
            // items are used as EffectDef values. An add-on is included only when Category is
            // exactly "left" and Type exactly "click", since == compares case-sensitively.
            return EffectCollections.DefaultLeftClickCursorEffects.Concat(_effectAddOnLoader.AddOns.Where(addOn => addOn.Category == "left" && addOn.Type == "click"));
        }
    }
}
