/*
 * Writes and checks the default behavior effects in one folder, whose path is read once from the
 * program info gate when the generator is built. GenerateDefault recreates that folder and then
 * writes the built-in behavior effect collection into it. ShouldRestoreAll asks the writer whether
 * any of those effects are missing from the same folder.
 */
using InteropDependencies.ApplicationInfo;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Presets;
using System;

namespace WPFCamtasia.Presets
{
    public class BehaviorEffectsDefaultGenerator : IPresetableToolDefaultGenerator
    {
        private readonly IDefaultToolsWriter _defaultToolsWriter;
        private readonly string _defaultBehaviorEffectsDestinationDirectory;

        public BehaviorEffectsDefaultGenerator(IProgramInfoGate programInfoGate, IDefaultToolsWriter defaultToolsWriter)
        {
            if (programInfoGate == null)
            {
                throw new ArgumentNullException(nameof(programInfoGate));
            }

            // The path is stored once, so later calls always use the folder resolved at
            // construction.
            _defaultBehaviorEffectsDestinationDirectory = programInfoGate.GetFolderForDefaultBehaviorEffects();
            _defaultToolsWriter = defaultToolsWriter ?? throw new ArgumentNullException(nameof(defaultToolsWriter));
        }

        public void GenerateDefault()
        {
            // RecreateDirectory returns the writer, so the write runs second and lands in the
            // freshly recreated folder.
            _defaultToolsWriter
                .RecreateDirectory(_defaultBehaviorEffectsDestinationDirectory)
                .WriteAllDefaultEffects(_defaultBehaviorEffectsDestinationDirectory, EffectCollections.DefaultBehaviorEffects);
        }

        public bool ShouldRestoreAll()
        {
            return _defaultToolsWriter.AreAnyDefaultEffectsMissing(_defaultBehaviorEffectsDestinationDirectory, EffectCollections.DefaultBehaviorEffects);
        }
    }
}
