/*
 * Icon kinds a message box can show; None means no icon image.
 */
namespace PluginCommon.DataTypes
{
    public enum MessageBoxImageType
    {
        None,
        Error,
        Question,
        Warning,
        Information
    }
}
