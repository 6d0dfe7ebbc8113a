using ObsaDex.ExtensibilityFramework;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.ProjectEditRate;

namespace WPFCommonFiles.Extensibility.Contexts
{
    /// <summary>
    /// Gets and sets the project's edit rate.
    /// </summary>
    public interface IProjectEditRateAppContext : IAppContext
    {
        /// <summary>
        /// WARNING: This only changes the value in the project document. This doesn't cause the project to 
        /// actually change the edit rate.  
        /// </summary>
        /// <param name="editRate"></param>
        void ChangeProjectEditRate(double editRate);

        /// <summary>
        /// Decides how media is converted when the edit rate is different.
        /// </summary>
        EditingRateConversionTypes GetEditingRatePreference();
        void SetEditingRatePreference(EditingRateConversionTypes editingRatePreference);

        /// <summary>
        /// The project's edit rate, the default rate for new projects and the rates to choose from.
        /// </summary>
        IProjectEditRateViewModel ProjectEditRateViewModel { get; }

        /// <summary>
        /// The high frame rate, in whole frames per second, that media may be converted to.
        /// </summary>
        int HighFrameRateRate { get; }
    }
}
