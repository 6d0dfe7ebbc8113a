namespace WPFCamtasia.Presets
{
    /// <summary>
    /// Represents an abstraction for generating defaults and significant parameters for a preset. 
    /// This is intended as a centralized location to look for what parameters will be translated to a preset.
    /// </summary>
    public interface IPresetableToolDefaultGenerator
    {
        /// <summary>
        /// Generates the default.
        /// </summary>
        void GenerateDefault();

        /// <summary>
        /// Should the new preset undo all changes that were made to this tool class?
        /// </summary>
        /// <returns>True iff no trace of the class should be stored within the preset.</returns>
        bool ShouldRestoreAll();
    }
}
