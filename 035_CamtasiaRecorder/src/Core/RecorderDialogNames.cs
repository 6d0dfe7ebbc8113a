/*
 * Fixed string keys that name the options and choose-window dialogs, plus the options dialog's
 * parameter keys, one of which carries a camera id.
 */
namespace CamtasiaRecorder.Core
{
    public static class RecorderDialogNames
    {
        public static string OptionsDialog { get; } = "OptionsDialog";

        public static string RecorderOptionsDialogParameters { get; } = "RecorderOptionsDialogParameters";

        public static string RecorderOptionsDialogParameterCameraId { get; } = "RecorderOptionsDialogParameterCameraId";

        public static string ChooseWindowDialog { get; } = "ChooseWindowDialog";
    }
}
