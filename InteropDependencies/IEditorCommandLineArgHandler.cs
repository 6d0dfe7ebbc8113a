namespace InteropDependencies
{
    /// <summary>
    /// Receives the command-line arguments the editor was started or reopened with.
    /// </summary>
    public interface IEditorCommandLineArgHandler
    {
        void HandleArgs(string[] args);
    }
}
