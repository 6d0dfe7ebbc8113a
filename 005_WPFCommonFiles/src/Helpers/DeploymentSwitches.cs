/*
 * Answers deployment-switch questions through a static, assignable gate. While
 * DeploymentSwitchGate is null, both the quizzing check and the Google Drive check return true, so
 * both features default to on.
 */
using WPFCommonFiles.Interfaces;
using IDeploymentSwitchGate = InteropDependencies.DeploymentTool.IDeploymentSwitchGate;

namespace WPFCommonFiles.Helpers
{
    public static class DeploymentSwitches
    {
        /// <summary>
        /// Static injection gate point
        /// </summary>
        public static IDeploymentSwitchGate DeploymentSwitchGate { get; set; }

        public static bool IsQuizzingEnabled()
        {
            return DeploymentSwitchGate?.ShouldShowQuizzingFeatures() ?? true;
        }

        public static bool IsGoogleDriveEnabled()
        {
            return DeploymentSwitchGate?.IsGoogleDriveAllowed() ?? true;
        }
    }
}
