/*
 * Returns a new ProjectEditRatePreferencesControl on every call; the edit-rate module then gives
 * it a fresh view model.
 */
using WPFCommonFiles.ProjectEditRate;

namespace WPFCommonFiles.Features.HighFrameRate
{
    public class ProjectEditRatePreferencesControlFactory : IProjectEditRatePreferencesControlFactory
    {
        public ProjectEditRatePreferencesControl CreateProjectEditRatePreferencesControl()
        {
            return new ProjectEditRatePreferencesControl();
        }
    }
}
