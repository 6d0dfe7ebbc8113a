/*
 * Pairs a check that yields a TrialWatermarkDlgResult with adding a watermark to a project for an
 * output directory.
 */
using ObsaDex.Luma;

namespace WPFCommonFiles.Production;

public interface ITrialWatermarkService
{
    TrialWatermarkDlgResult CheckForTrialWatermark();

    void AddTrialWatermarkToProject(
        ProjectInternal project,
        string outputDirectory);
}
