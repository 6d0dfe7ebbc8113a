namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// Indicates which operating system/platform on which the project was authored
    /// </summary>
    public enum AuthoringClientPlatform
    {
        /// <summary>
        /// FromWindows is 0 and therefore the default.
        /// </summary>
        FromWindows,
        FromMac,
        FromUnknownSource
    }
}
