using WPFCamtasia.Presets;

namespace WPFCamtasia.DynamicCaption
{
    /// <summary>
    /// Method that retrieves a default generator for dynamic captions when the project is closed or a new one is opened.
    /// </summary>
    /// <returns>A default generator for dynamic captions.</returns>
    public delegate IPresetableToolDefaultGenerator GetDynamicCaptionsDefaultGeneratorFunction();
}
