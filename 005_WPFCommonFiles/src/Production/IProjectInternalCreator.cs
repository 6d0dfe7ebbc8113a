/*
 * Builds a ProjectInternal from a project file, from JSON, or from just an editing rate.
 * forceOfflineSources applies only to the first two.
 */
using ObsaDex.Luma;

namespace WPFCommonFiles.Production
{
    public interface IProjectInternalCreator
    {
        ProjectInternal Create(string projectFilePath, bool forceOfflineSources);
        ProjectInternal FromJson(string projectJson, bool forceOfflineSources);
        ProjectInternal FromEditRate(int editRate);
    }
}
