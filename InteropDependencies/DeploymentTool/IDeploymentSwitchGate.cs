namespace InteropDependencies.DeploymentTool
{
    /// <summary>
    /// Gate through which the engine reports which features and share destinations the
    /// administrator's deployment settings allow.
    /// </summary>
    public interface IDeploymentSwitchGate
    {
        bool ShouldShowQuizzingFeatures();

        bool ShouldShowHostedSmartPlayerFeatures();

        bool ShouldShowDynamicCaptions();

        bool ShouldShowRegistrationKey();

        bool IsYouTubeAllowed();

        bool IsGoogleDriveAllowed();

        bool IsKnowmiaAllowed();

        bool IsScreencastAllowed();

        bool IsVideoReviewAllowed();

        bool IsPanoptoAllowed();
    }
}
