/*
 * Which tech support link to offer, or NoLink for none.
 */
namespace WPFCommonFiles.DataTypes
{
    public enum TechSupportLinkType
    {
        NoLink,
        Generic,
        SupportedFileFormats
    }
}
