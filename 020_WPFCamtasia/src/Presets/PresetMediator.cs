/*
 * Relays a user-presets-changed signal from callers such as the importer to any subscribers of
 * UserPresetsChanged.
 */
using System;

namespace WPFCamtasia.Presets
{
    public class PresetMediator : IPresetMediator
    {
        public event EventHandler UserPresetsChanged;
        public void NotifyUserPresetsChanged()
        {
            UserPresetsChanged?.Invoke(this, EventArgs.Empty);
        }
    }
}
