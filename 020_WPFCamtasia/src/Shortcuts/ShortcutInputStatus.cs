namespace WPFCamtasia.Shortcuts
{
    /// <summary>
    /// Represents the internal state of the shortcut input representing whether is etheir empty, has a user assigned value waiting, or has an assigned value.
    /// </summary>
    public enum ShortcutInputStatus
    {
        /// <summary>
        /// No key is set; shown when the combination is cleared to Key.None with no modifiers.
        /// </summary>
        Unassigned,
        /// <summary>
        /// The box has focus and is waiting for a key to be pressed.
        /// </summary>
        AwaitingInput,
        Assigned
    }
}
