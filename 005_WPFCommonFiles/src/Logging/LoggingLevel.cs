namespace WPFCommonFiles.Logging
{
    /// <summary>
    /// This is a copy of NLog.LogLevel, with a few modifications:
    /// The 'Trace' value has been replaced with 'Off' on our enumeration.
    /// 
    /// This differs from the NLog log levels by not having a value of 0 associated with 'Trace' and instead associated with 'Off'.  This is
    /// primarily to that we can handle trace level changes between managed and unmanaged code.  Our unmanaged code trace levels
    /// have the numerical corresponding trace level values starting at TRACE = 0.  If we force ignore OFF here and keep it consistent with
    /// NLog LogLevels, numerical values will be invalid between managed and unmanaged code.
    /// 
    /// We simply convert OFF to TRACE at each managed interaction with our unmanaged code.
    /// </summary>
    public enum LoggingLevel
    {
        /// <summary>
        /// Numeric values must stay in this order; they are passed to native code, where the level
        /// at 0 is used for Off.
        /// </summary>
        Off,
        Error,
        Warning,
        Information,
        Verbose
    }
}
