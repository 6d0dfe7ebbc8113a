/*
 * Shared string constants: PluginIds gives each plugin an identifier in braced GUID form, and
 * ProductConstants gives internal and display names for two host products.
 */
namespace PluginCommon
{
    /// <summary>
    /// These values are plain strings, not Guid instances, so ordinal string comparison against
    /// them is case-sensitive. Several entries use lowercase hex digits in some groups and
    /// uppercase in others, and they must be matched exactly as written.
    /// </summary>
    public static class PluginIds
    {
        public const string BoxId = "{7A1E68F2-E5EA-41EC-B6C8-2507449513C4}";
        public const string CamtasiaId = "{293600C7-E7B6-4f06-9329-D8522A33C7E8}";
        public const string CamtasiaOnlineId = "{92B34D00-CA3F-4FA1-8394-9EA1CEC1D13B}";
        public const string DropboxId = "{F7CA46A9-ACA5-45A6-967E-03FF5A282D01}";
        public const string EmailId = "{2C8A1BE7-B921-4C05-8441-4E5365966500}";
        public const string EvernoteId = "{96A3DC28-0C3E-4CB3-95C7-F751ABC27F5D}";
        public const string ExcelId = "{54050FBB-F2AE-404b-8BFD-7EE3EC784A52}";
        public const string GoogleDriveId = "{94330D48-EB33-49BB-87F1-AD8C0352C010}";
        public const string TeamsId = "{5147F54B-C590-4666-9EC4-DBAF293C9061}";
        public const string OneDriveId = "{808B71EE-F742-4561-9EEA-B75D85DFF706}";
        public const string OneNoteId = "{7E230376-4C82-4539-A828-CE1BB88A8F9F}";
        public const string PowerpointId = "{25D005BF-FE63-4cce-AA25-CE952B1D9381}";
        public const string ScreencastId = "{672CDBDB-0270-4eb9-83EC-216377522D21}";
        public const string SharePointId = "{E2C1FC77-AE27-4E50-A61E-636C478AF6DA}";
        public const string SlackId = "{BFDBD8EA-0B06-4D4E-8A1B-86E4082D5166}";
        public const string WordId = "{0BBFE402-CCA1-4f64-9322-13B66D841049}";
        public const string YouTubeId = "{841BFDCA-6A9A-4EBC-BC7E-194AA5DCE428}";
        public const string ZoomId = "{6E6C4775-267C-4656-A71C-01F7AD07F1FC}";

    }

    /// <summary>
    /// The internal name and the display name differ for one product: the internal one is lowercase
    /// with no spaces. The other product uses the same string for both, so code must pick the right
    /// constant rather than reuse one.
    /// </summary>
    public static class ProductConstants
    {
        public const string CamtasiaProductName  = "camtasiastudio";
        public const string SnagitProductName    = "Snagit";
        public const string CamtasiaDisplayName  = "Camtasia Editor";
        public const string SnagitDisplayName    = "Snagit";
    }
}
