/*
 * Read-only updater settings; the automatic-check flag and the update Ring each have a change
 * event, while ShowExtraUpdateStates and EnableLocalUpdateResponse have none.
 */
using System;
using TorroTro;

namespace WPFCommonFiles.Updater;

public interface IUpdaterConfig
{
    bool ShowExtraUpdateStates { get; } // Show Disabled and Checking states in the UI
    bool EnableLocalUpdateResponse { get; }

    bool EnableAutomaticUpdateCheck { get; }
    Ring UpdateRing { get; }

    event EventHandler<EnableAutomaticUpdateCheckChangedEventArgs> EnableAutomaticUpdateCheckChanged;
    event EventHandler<UpdateRingChangedEventArgs> UpdateRingChanged;
}
