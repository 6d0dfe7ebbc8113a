/*
 * Feature switches that defer to the assigned gate. While no gate is set, every switch returns
 * true, so each feature shows until a gate is assigned.
 */
using InteropDependencies.DeploymentTool;

namespace WPFCommonFiles.DeploymentTool
{
    public static class DeploymentSwitches
    {
        public static IDeploymentSwitchGate DeploymentSwitchGate { get; set; }

        public static bool IsQuizzingEnabled() => DeploymentSwitchGate?.ShouldShowQuizzingFeatures() ?? true;

        public static bool ShouldShowDynamicCaptions() => DeploymentSwitchGate?.ShouldShowDynamicCaptions() ?? true;

        public static bool ShouldShowRegistrationKey() => DeploymentSwitchGate?.ShouldShowRegistrationKey() ?? true;
    }
}
