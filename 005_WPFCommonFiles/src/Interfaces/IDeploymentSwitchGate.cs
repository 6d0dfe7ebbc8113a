/*
 * Yes-or-no queries on whether deployment settings allow registration dialogs, quizzing, hosted
 * player features, analytics, crash reporting and each external sharing service.
 */
namespace WPFCommonFiles.Interfaces
{
    public interface IDeploymentSwitchGate
    {
        bool ShouldShowRegisterOnlineDialog();
        bool ShouldShowQuizzingFeatures();
        bool ShouldShowHostedSmartPlayerFeatures();
        bool IsAnalyticsAllowed();
        bool IsCrashReportingAllowed();
        bool IsYouTubeAllowed();
        bool IsGoogleDriveAllowed();
        bool IsKnowmiaAllowed();
        bool IsScreencastAllowed();
        bool IsVideoReviewAllowed();
    }
}
