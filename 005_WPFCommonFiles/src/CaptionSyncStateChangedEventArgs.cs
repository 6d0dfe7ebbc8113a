/*
 * Event arguments carrying a caption sync state value to handlers.
 */
using System;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles;

public class CaptionSyncStateChangedEventArgs : EventArgs
{
    public CaptionSyncState SyncState { get; set; }
}
