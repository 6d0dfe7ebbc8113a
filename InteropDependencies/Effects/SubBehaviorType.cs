namespace InteropDependencies.Effects
{
    /// <summary>
    /// The phases of a behavior: how the media enters, what it does while shown, and how it exits.
    /// </summary>
    public enum SubBehaviorType
    {
        InSubBehavior,
        CenterSubBehavior,
        OutSubBehavior,
        Enter,
        During,
        Exit,
        In,
        Out,
        Behaviors
    }
}
