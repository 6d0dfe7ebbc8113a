/*
 * Rebuilds and checks the default audio effects on disk. It passes the tools writer one folder,
 * fetched from the program info gate at construction, and the fixed
 * EffectCollections.DefaultAudioEffects set.
 */
using System;
using InteropDependencies.ApplicationInfo;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Presets;

namespace WPFCamtasia.Presets
{
	public class AudioEffectsDefaultGenerator : IPresetableToolDefaultGenerator
	{
		private readonly IDefaultToolsWriter _defaultToolsWriter;
		private readonly string _defaultAudioEffectsFolder;

		public AudioEffectsDefaultGenerator(IProgramInfoGate programInfoGate, IDefaultToolsWriter defaultToolsWriter)
		{
			if (programInfoGate == null)
				throw new ArgumentNullException(nameof(programInfoGate));
			// The folder is looked up once here, so later changes to what the gate reports are not
			// picked up by this instance.
			_defaultAudioEffectsFolder = programInfoGate.GetFolderForDefaultAudioEffects();

			_defaultToolsWriter = defaultToolsWriter ?? throw new ArgumentNullException(nameof(defaultToolsWriter));
		}

		public void GenerateDefault()
		{
			// The directory is recreated before the defaults are written, and the write goes
			// through the object that RecreateDirectory returns.
			_defaultToolsWriter
				.RecreateDirectory(_defaultAudioEffectsFolder)
				.WriteAllDefaultEffects(_defaultAudioEffectsFolder, EffectCollections.DefaultAudioEffects);
		}

		/// <summary>
		/// The missing-file check lives in the writer; a caller can use a true result to decide to
		/// call GenerateDefault.
		/// </summary>
		public bool ShouldRestoreAll()
		{
			return _defaultToolsWriter.AreAnyDefaultEffectsMissing(_defaultAudioEffectsFolder, EffectCollections.DefaultAudioEffects);
		}
	}
}
