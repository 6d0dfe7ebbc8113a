namespace InteropDependencies.Animations
{
    /// <summary>
    /// The kind of animation a keyframe belongs to: a visual animation, or an audio volume point.
    /// </summary>
    public enum AnimationType
    {
        Visual,
        Audio,
        AudioLevel
    }
}
