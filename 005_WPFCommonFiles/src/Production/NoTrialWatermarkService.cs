using ObsaDex.Luma;
using WPFCommonFiles.Production.Exceptions;

namespace WPFCommonFiles.Production
{
    /// <summary>
    /// Used where no trial watermark applies; export always proceeds without one.
    /// </summary>
    public class NoTrialWatermarkService : ITrialWatermarkService
    {
        public TrialWatermarkDlgResult CheckForTrialWatermark()
        {
            return TrialWatermarkDlgResult.ProduceWithoutWatermark;
        }

        /// <summary>
        /// Left empty because CheckForTrialWatermark never asks for a watermark.
        /// </summary>
        public void AddTrialWatermarkToProject(ProjectInternal project, string outputDirectory)
        {
            // This won't be called because the TrialWatermarkDlgResult will always indicate that a watermark
            // should not be added, so we should never get to this point.
            // See CheckForTrialWatermark() above.
        }
    }
}
