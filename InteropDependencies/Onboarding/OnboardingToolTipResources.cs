using System.Collections.Generic;

namespace InteropDependencies.Onboarding
{
    /// <summary>
    /// The localized texts of an onboarding tip: its pages and the texts of its buttons.
    /// </summary>
    public class OnboardingToolTipResources
    {
        public List<OnboardingToolTipContent> Contents { get; } = new List<OnboardingToolTipContent>();

        public string BackButtonText { get; set; }

        public string NextButtonText { get; set; }

        /// <summary>
        /// The text of the button that closes a single-page tip.
        /// </summary>
        public string ButtonText { get; set; }
    }
}
