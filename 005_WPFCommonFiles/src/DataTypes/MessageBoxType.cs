/*
 * Kinds of message box: warning, error, question or information.
 */
namespace WPFCommonFiles.DataTypes
{
    public enum MessageBoxType
    {
        Warning,
        Error,
        Question,
        Information
    }
}
