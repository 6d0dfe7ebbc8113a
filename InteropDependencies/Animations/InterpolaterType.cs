namespace InteropDependencies.Animations
{
    /// <summary>
    /// The easing between two animation keyframes, also stored as the default easing in the native config. The k-prefixed names are the engine's older names.
    /// </summary>
    public enum InterpolaterType
    {
        Linear,
        EaseBoth,
        EaseIn,
        EaseOut,
        Instantaneous,
        Auto,
        EaseInEaseOut,
        Bounce,
        Spring,
        CircularOut,
        kInterpolatorLinear,
        kInterpolatorSine,
        kInterpolatorAccelerate,
        kInterpolatorDecelerate,
        kInterpolatorStep
    }
}
