namespace InteropDependencies.Effects
{
    /// <summary>
    /// The fade-in and fade-out durations of an effect on the selection, in seconds, and whether
    /// each differs from its default.
    /// </summary>
    public class EffectEasingData
    {
        public double EaseInSeconds { get; set; }

        public double EaseOutSeconds { get; set; }

        public bool IsEaseInRevertible { get; set; }

        public bool IsEaseOutRevertible { get; set; }
    }
}
