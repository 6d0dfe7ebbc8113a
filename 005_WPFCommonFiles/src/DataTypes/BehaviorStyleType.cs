namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// The style of a behavior effect as the engine names it; "Mixed" stands for a selection whose styles differ. Written from its callers:
    /// the members they name, no others.
    /// </summary>
    public enum BehaviorStyleType
    {
        None,
        Unknown,
        Mixed,
        Drifting,
        Drop,
        FadeOut,
        PopUp,
        Reveal,
        Shifting,
        Shrink,
        Sliding,
        Fading,
        Jump,
        Pulsate,
        BounceIn,
        FadeIn,
        Grow,
        Hinge,
        Explode,
        Implode,
        FlyIn,
        FlyOut
    }
}
