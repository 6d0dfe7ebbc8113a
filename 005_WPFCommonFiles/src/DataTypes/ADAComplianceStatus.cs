namespace WPFCommonFiles.DataTypes
{
    /// <summary>
    /// Which of the global caption settings meet the ADA caption guidelines.
    /// </summary>
    public class ADAComplianceStatus
    {
        public bool AlignmentCompliant { get; set; }
        public bool BackgroundColorCompliant { get; set; }
        public bool BackgroundOpacityCompliant { get; set; }
        public bool FontColorCompliant { get; set; }
        public bool FontFamilyCompliant { get; set; }
        public bool FontSizeCompliant { get; set; }
    }
}
