using System.Collections.Generic;

namespace WPFCommonFiles.Presets {
	/// <summary>
	/// Defines the API for a factory whose job is to create default generators.
	/// </summary>
	public interface IPresetableToolDefaultGeneratorsFactory {
		/// <summary>
		/// Factory method that creates an enumeration of all default generators.
		/// </summary>
		IEnumerable<IPresetableToolDefaultGenerator> CreateAll();

		/// <summary>
		/// Factory method that creates the annotations default generator.
		/// </summary>
		IAnnotationsDefaultGenerator CreateAnnotationsDefaultGenerator();

		/// <summary>
		/// Factory method that creates the visual effects default generator.
		/// </summary>
		IPresetableToolDefaultGenerator CreateVisualEffectsDefaultGenerator();
	}
}
