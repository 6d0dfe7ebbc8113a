using System;
using InteropDependencies.Onboarding;

namespace InteropDependencies.Resources
{
    /// <summary>
    /// Raised when the engine shows the onboarding tip of a tool: the handler fills
    /// OnboardingToolTipResources with the tip's texts.
    /// </summary>
    public class OnboardingTipToolResourcesEventArgs : EventArgs
    {
        public OnboardingTipToolResourcesEventArgs(ToolMode toolMode)
        {
            ToolMode = toolMode;
        }

        public ToolMode ToolMode { get; }

        public OnboardingToolTipResources OnboardingToolTipResources { get; set; }
    }
}
