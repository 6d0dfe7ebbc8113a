/*
 * Factory for the default generators of each presetable tool, with one create method per tool kind
 * and CreateAll for getting generators as a group.
 */
using System.Collections.Generic;
using WPFCommonFiles.Presets;

namespace WPFCamtasia.Presets
{
    public interface IPresetableToolDefaultGeneratorsFactory
    {
        /// <summary>
        /// Returns a sequence, so a caller can run the generators in one loop without naming each
        /// tool.
        /// </summary>
        IEnumerable<IPresetableToolDefaultGenerator> CreateAll();
        /// <summary>
        /// The only member here that returns the annotations-specific type, which adds
        /// callout-category generation and restore checks to the base generator.
        /// </summary>
        IAnnotationsDefaultGenerator CreateAnnotationsDefaultGenerator();
        IPresetableToolDefaultGenerator CreateVisualEffectsDefaultGenerator();
        IPresetableToolDefaultGenerator CreateAudioEffectsDefaultGenerator();
        IPresetableToolDefaultGenerator CreateCursorEffectsDefaultGenerator();
        IPresetableToolDefaultGenerator CreateLeftClickCursorEffectsDefaultGenerator();
        IPresetableToolDefaultGenerator CreateRightClickCursorEffectsDefaultGenerator();
        IPresetableToolDefaultGenerator CreateBehaviorEffectsDefaultGenerator();
        IPresetableToolDefaultGenerator CreateDynamicCaptionsDefaultGenerator();
    }
}
