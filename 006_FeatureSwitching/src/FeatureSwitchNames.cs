namespace FeatureSwitching
{
    /// <summary>
    /// Static Named strings used to identify a feature.  THE VALUES IN THIS CLASS ARE UNIQUE BUT THE STRING VALUES ARE NOT.
    /// </summary>
    public static class FeatureSwitchNames
    {
        /// <summary>
        /// This property has a public setter, unlike the others, so code outside the class can
        /// assign its value.
        /// </summary>
        public static string? CmdLineLua { get; set; }

        /// <summary>
        /// Debug menu in CamDAM.
        /// </summary>
        public static string? DebugMenu { get; private set; }

        /// <summary>
        /// The debug add-ons menu.
        /// </summary>
        public static string? DebugAddOns { get; private set; }

        /// <summary>
        /// Don't verify load time signatures (04Mar2024)
        /// </summary>
        public static string? SkipShaderSourceSignatureVerification { get; private set; }

        /// <summary>
        /// Animation is currently experimental and internal only.
        /// </summary>
        public static string? InternalAnimation { get; private set; }

        /// <summary>
        /// Local CAI Configuration
        /// </summary>
        public static string? LocalCAISessionMapping { get; private set; }

        /// <summary>
        /// Agentic CAI
        /// </summary>
        public static string? AgenticWorkflow { get; private set; }

        /// <summary>
        /// Team Library
        /// </summary>
        public static string? TeamLibrary { get; private set; }

        /// <summary>
        /// Run Performance Tests (Do NOT ship this enabled)
        /// </summary>
        public static string? RunPerformanceTests { get; private set; }

        /// <summary>
        /// WebGPU
        /// </summary>
        public static string? EnableWebGPU { get; private set; }
    }
}
