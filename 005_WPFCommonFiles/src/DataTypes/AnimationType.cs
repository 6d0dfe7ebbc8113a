namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// Invalid is 0, the default for an unset value.
    /// </summary>
    public enum AnimationType
    {
        InvalidAnimationType,
        VisualAnimationType, // highlight and moves
        AudioVolumeKeyframeType // audio volume keyframes
    }
}
