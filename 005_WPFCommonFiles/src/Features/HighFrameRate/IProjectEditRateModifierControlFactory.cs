/*
 * Factory contract with one method that creates and returns a ProjectFrameRateModifierControl.
 */
using WPFCommonFiles.ProjectEditRate;

namespace WPFCommonFiles.Features.HighFrameRate
{
    public interface IProjectEditRateModifierControlFactory
    {
        ProjectFrameRateModifierControl CreateProjectEditRateModifierControl();
    }
}
