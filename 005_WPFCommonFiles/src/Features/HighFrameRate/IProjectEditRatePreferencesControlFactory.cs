/*
 * Factory contract with one method that creates and returns a ProjectEditRatePreferencesControl.
 */
using WPFCommonFiles.ProjectEditRate;

namespace WPFCommonFiles.Features.HighFrameRate
{
    public interface IProjectEditRatePreferencesControlFactory
    {
        ProjectEditRatePreferencesControl CreateProjectEditRatePreferencesControl();
    }
}
