/*
 * Regenerates the built-in dynamic captions in their default folder and reports whether any
 * caption file is missing there, leaving all disk work to the shared tools writer.
 */
using System.Collections.Generic;
using InteropDependencies.ApplicationInfo;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Presets;

namespace WPFCamtasia.Presets
{
    public class DynamicCaptionsDefaultGenerator : IPresetableToolDefaultGenerator
    {
        private readonly IProgramInfoGate _programInfo;
        private readonly IDefaultToolsWriter _defaultToolsWriter;

        /// <summary>
        /// Read from program info on every access, so GenerateDefault queries it twice.
        /// </summary>
        private string DefaultDynamicCaptionsDestinationDirectory => _programInfo.GetFolderForDefaultDynamicCaptions();

        public DynamicCaptionsDefaultGenerator(IProgramInfoGate programInfo, IDefaultToolsWriter defaultToolsWriter)
        {
            _programInfo = programInfo ?? throw new System.ArgumentNullException(nameof(programInfo));
            _defaultToolsWriter = defaultToolsWriter ?? throw new System.ArgumentNullException(nameof(defaultToolsWriter));
        }

        public void GenerateDefault()
        {
            // The folder is emptied first, so anything else in the default captions folder is
            // removed before the built-ins are rewritten.
            _defaultToolsWriter.RecreateDirectory(DefaultDynamicCaptionsDestinationDirectory)
                               .WriteAllDefaultDynamicCaptions(DefaultDynamicCaptionsDestinationDirectory, GetAllDefaultDynamicCaptions());
        }

        /// <summary>
        /// True when at least one built-in caption's file is absent; an empty caption collection
        /// would throw through the writer's validation.
        /// </summary>
        public bool ShouldRestoreAll()
        {
            return _defaultToolsWriter.AreAnyDefaultEffectsMissing(DefaultDynamicCaptionsDestinationDirectory, GetAllDefaultDynamicCaptions());
        }

        private IEnumerable<InteropDependencies.Effects.EffectDef> GetAllDefaultDynamicCaptions()
        {
            return EffectCollections.DefaultDynamicCaptions;
        }
    }
}
