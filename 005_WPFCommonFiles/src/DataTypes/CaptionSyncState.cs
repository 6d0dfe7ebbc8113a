namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// Where syncing captions to the played audio stands.
    /// </summary>
    public enum CaptionSyncState
    {
        Inactive,
        Idle,
        Active,
        Paused,
        Syncing
    }
}
