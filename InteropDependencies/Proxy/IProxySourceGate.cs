namespace InteropDependencies.Proxy
{
    /// <summary>
    /// Gate to the engine's proxy files: lighter copies of source media used for editing.
    /// </summary>
    public interface IProxySourceGate
    {
        bool HasProxyFile(string sourceFilePath);

        /// <summary>
        /// Stops every proxy file that is queued or being made.
        /// </summary>
        void StopAllPendingProxyFiles();

        void DeleteAllProxyFiles();
    }
}
