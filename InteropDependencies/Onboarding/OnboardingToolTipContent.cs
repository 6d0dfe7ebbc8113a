namespace InteropDependencies.Onboarding
{
    /// <summary>
    /// One page of an onboarding tip.
    /// </summary>
    public class OnboardingToolTipContent
    {
        public string Title { get; set; }

        public string Body { get; set; }

        /// <summary>
        /// The text of the link that leads on from the tip.
        /// </summary>
        public string RedirectText { get; set; }
    }
}
