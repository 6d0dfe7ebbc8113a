/*
 * Recorder fly-out contract: launch commands for three applications, each with its own tooltip,
 * plus a shortcut provider and the fly-out's expanded state.
 */
using System.Windows.Input;
using WPFCommonFiles.Shortcuts;

namespace WPFCamtasia.Recorder
{
    public interface IEditorRecorderFlyOutViewModel
    {
        IShortcutProvider ShortcutProvider { get; }

        ICommand LaunchSnagitCommand { get; }
        ICommand LaunchAudiateCommand { get; }
        ICommand LaunchRecorderCommand { get; }

        string AudiateButtonToolTip { get; }
        string SnagitButtonToolTip { get; }
        string CamtasiaButtonToolTip { get; }

        /// <summary>
        /// The only property here with a setter, so callers can change the expanded state as well
        /// as read it.
        /// </summary>
        bool IsEditorRecorderFlyoutExpanded { get; set; }
    }
}
