namespace InteropDependencies.Timeline
{
    /// <summary>
    /// Which kind of timeline parameter the user is editing on the parameter track. When several are
    /// requested at once, Marker outranks Quiz, which outranks Transcript.
    /// </summary>
    public enum ParameterEditingType
    {
        None,
        Marker,
        Quiz,
        Transcript
    }
}
