using ObsaDex.ExtensibilityFramework;
using WPFCommonFiles.DataTypes;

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
    }
}
