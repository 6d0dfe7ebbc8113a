// Stand-in for the native engine's deployment switches: the switches an administrator's deployment
// sets. No deployment configures this engine, so no switch turns a feature off: each answers that the
// feature is shown and allowed.
using InteropDependencies.DeploymentTool;

namespace Editor
{
    public class DeploymentSwitchGate : IDeploymentSwitchGate
    {
        public bool ShouldShowQuizzingFeatures() => true;

        public bool ShouldShowHostedSmartPlayerFeatures() => true;

        public bool ShouldShowDynamicCaptions() => true;

        public bool ShouldShowRegistrationKey() => true;

        public bool IsYouTubeAllowed() => true;

        public bool IsGoogleDriveAllowed() => true;

        public bool IsKnowmiaAllowed() => true;

        public bool IsScreencastAllowed() => true;

        public bool IsVideoReviewAllowed() => true;

        public bool IsPanoptoAllowed() => true;

        /// <summary>
        /// Whether the user may choose to send usage data (the editor interop asks for it).
        /// </summary>
        public bool IsAnalyticsAllowed() => true;
    }
}
