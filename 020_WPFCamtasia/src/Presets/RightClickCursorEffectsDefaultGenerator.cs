/*
 * Works out the full default set of right-click cursor effects by joining the built-in list with
 * the add-on effects that match. It hands that set to the default tools writer, either to rebuild
 * the destination folder or to ask whether any effect file is missing from it. The folder path is
 * fetched once at construction. The effect list is built afresh on every call, so add-ons loaded
 * later are included.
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
    /// <summary>
    /// Default generator for right-click cursor effects; add-ons are included alongside the
    /// built-ins.
    /// </summary>
    public class RightClickCursorEffectsDefaultGenerator : IPresetableToolDefaultGenerator
    {
        private readonly IDefaultToolsWriter _defaultToolsWriter;
        private readonly string _defaultRightClickCursorEffectsDestinationDirectory;
        private readonly IAddOnLoader<AddOnEffect> _effectAddOnLoader;

        public RightClickCursorEffectsDefaultGenerator(IProgramInfoGate programInfoGate, IDefaultToolsWriter defaultToolsWriter, IAddOnLoader<AddOnEffect> effectAddOnLoader)
        {
            if (programInfoGate == null)
            {
                throw new System.ArgumentNullException(nameof(programInfoGate));
            }

            // Read once here; a later change to the folder reported by programInfoGate is not seen
            // by this instance.
            _defaultRightClickCursorEffectsDestinationDirectory = programInfoGate.GetFolderForDefaultRightClickCursorEffects();
            _defaultToolsWriter = defaultToolsWriter ?? throw new System.ArgumentNullException(nameof(defaultToolsWriter));
            _effectAddOnLoader = effectAddOnLoader ?? throw new System.ArgumentNullException(nameof(effectAddOnLoader));
        }

        public void GenerateDefault()
        {
            // RecreateDirectory runs first and returns the writer, so the effects are written into
            // the folder it has just prepared.
            _defaultToolsWriter.RecreateDirectory(_defaultRightClickCursorEffectsDestinationDirectory).
                                WriteAllDefaultEffects(_defaultRightClickCursorEffectsDestinationDirectory, GetAllDefaultEffects());
        }

        public bool ShouldRestoreAll()
        {
            // True when even one expected effect is absent from the folder.
            return _defaultToolsWriter.AreAnyDefaultEffectsMissing(_defaultRightClickCursorEffectsDestinationDirectory, GetAllDefaultEffects());
        }

        private IEnumerable<EffectDef> GetAllDefaultEffects()
        {
            // An add-on must match both category and type; a right-click add-on of any other type
            // is left out.
            return EffectCollections.DefaultRightClickCursorEffects.Concat(_effectAddOnLoader.AddOns.Where(addOn => addOn.Category == AddOnEffectDefines.RightClickCategory && addOn.Type == AddOnEffectDefines.AddOnClickType));
        }
    }
}
