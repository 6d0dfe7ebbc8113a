/*
 * Pairs a notify call for user-preset changes with an event that listeners subscribe to.
 */
using System;

namespace WPFCamtasia.Presets
{
    public interface IPresetMediator
    {
        void NotifyUserPresetsChanged();
        event EventHandler UserPresetsChanged;
    }
}
