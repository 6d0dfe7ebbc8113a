/*
 * Returns a new ProjectFrameRateModifierControl on every call; the edit-rate module then sets its
 * data context.
 */
using WPFCommonFiles.ProjectEditRate;

namespace WPFCommonFiles.Features.HighFrameRate
{
    public class ProjectEditRateModifierControlFactory : IProjectEditRateModifierControlFactory
    {
        public ProjectFrameRateModifierControl CreateProjectEditRateModifierControl()
        {
            return new ProjectFrameRateModifierControl();
        }
    }
}
