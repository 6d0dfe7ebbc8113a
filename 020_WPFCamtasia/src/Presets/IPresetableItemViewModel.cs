/*
 * Contract for a deletable presetable item: a delete command, an event reporting the deletion, and
 * flags for user-created items and scrolling into view.
 */
using System;
using System.Windows.Input;
using WPFCommonFiles;

namespace WPFCamtasia.Presets
{
    public interface IPresetableItemViewModel
    {
        event EventHandler<PresetableItemDeletedEventArgs> PresetableItemDeleted;

        ICommand DeleteCommand { get; }

        bool IsUserCreated { get; }

        bool ShouldScrollIntoView { get; }
    }
}
