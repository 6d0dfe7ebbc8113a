namespace InteropDependencies.Effects
{
    /// <summary>
    /// The kind of control that edits an effect, behavior or transition parameter.
    /// </summary>
    public enum ParameterUserInterfaceType
    {
        Slider,
        Direction,
        Directional,
        Movement
    }
}
