namespace WPFCamtasia.FileAccessor
{
    /// <summary>
    /// Interface to checkpoint a file
    /// </summary>
    public interface IBackupable
    {
        /// <summary>
        /// Store point of the current file version that supports version rollback
        /// </summary>
        void Backup();
    }
}
