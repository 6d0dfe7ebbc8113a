/*
 * A preset default generator that can also generate, or decide whether to restore, a single
 * CalloutCategory.
 */
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.Presets {
	public interface IAnnotationsDefaultGenerator : IPresetableToolDefaultGenerator {
		void GenerateCalloutCategory(CalloutCategory category);
		bool ShouldRestoreCalloutCategory(CalloutCategory category);
	}
}
