/*
 * Holds the watermark settings and adds the watermark to a given ProjectInternal.
 */
using ObsaDex.Luma;

namespace WPFCommonFiles.Exporter.Watermark
{
    public interface IWatermarkService
    {
        WatermarkInfo Watermark { get; set; }
        void AddWatermarkToProject(ProjectInternal project);
    }
}
