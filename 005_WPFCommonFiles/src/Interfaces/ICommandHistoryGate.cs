namespace WPFCommonFiles.Interfaces
{
    // Note that this method being called from CSharp is quirky.
    // Thats is, GlobalCmdHistory, because it's in a managed
    // ComObject must have its methods called from a COM apartment
    // thread.  If these methods are not called from inside GCH, they
    // seem to (?) need to be called from the UI thread (MTA thread
    // won't work; teh work might get done, but the caller doesn't 
    // get any notify back).  Anyways, this is fine because UI control
    // probably is the only reason we'd have to call these.
    public interface ICommandHistoryGate
    {
        /// <summary>
        /// Call from the UI thread, paired with UnFreezeAndRestoreGlobalCmdHistory.
        /// </summary>
        void FreezeAndSaveGlobalCmdHistory();

        /// <summary>
        /// The restore argument decides whether the history saved at freeze time is brought back.
        /// </summary>
        void UnFreezeAndRestoreGlobalCmdHistory(bool restore);
    }
}
