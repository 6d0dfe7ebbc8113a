namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// Names of the registry values that the editor's settings classes read and write
    /// (BadgingConfig under "Badging", UpdaterConfig under "Updater").
    /// </summary>
    public static class RegistryIdentifiers
    {
        public const string WHATS_NEW_VISIBLE = "WhatsNewVisible";
        public const string LEARN_VISIBLE = "LearnVisible";
        public const string ENABLE_AUTOMATIC_UPDATE_CHECK = "EnableAutomaticUpdateCheck";
        public const string SHOW_EXTRA_UPDATE_STATES = "ShowExtraUpdateStates";
        public const string ENABLE_LOCAL_UPDATE_RESPONSE = "EnableLocalUpdateResponse";
        public const string UPDATE_RING = "UpdateRing";
    }
}
