namespace WPFRecorderInteropTypes.DataTypes
{
    /// <summary>
    ///     Enum for the different SDK.
    /// </summary>
    public enum SDKType
    {
        /// <summary>
        /// Values are explicit because they are reported in SDKErrorEventArgs alongside error
        /// codes.
        /// </summary>
        RecorderSDK = 0,
        WebcamSDK = 1,
        TrecSDK = 2,
    }
}
