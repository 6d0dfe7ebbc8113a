namespace WPFCommonFiles.Analytics
{
    /// <summary>
    /// Records licence conversions.
    /// </summary>
    public interface IConversionAnalyticsEventTracker
    {
        void EnteredAValidKey();
        void StartedLimitedAccess();
    }
}
