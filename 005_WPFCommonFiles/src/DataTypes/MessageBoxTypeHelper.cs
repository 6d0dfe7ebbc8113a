/*
 * Maps a message box type to the image shown with it. Error, Warning, Question and Information
 * each map to the image of the same name; any other value, including an undefined cast, yields
 * None.
 */
using InteropDependencies.ErrorHandling;

namespace WPFCommonFiles.DataTypes
{
    public static class MessageBoxTypeHelper
    {
        public static MessageBoxContentImage MessageBoxImageFromType(MessageBoxType type)
        {
            switch (type)
            {
                case MessageBoxType.Error:
                    return MessageBoxContentImage.Error;

                case MessageBoxType.Warning:
                    return MessageBoxContentImage.Warning;

                case MessageBoxType.Question:
                    return MessageBoxContentImage.Question;

                case MessageBoxType.Information:
                    return MessageBoxContentImage.Information;

                default:
                    return MessageBoxContentImage.None;
            }
        }
    }
}
