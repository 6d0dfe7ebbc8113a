namespace InteropDependencies
{
    /// <summary>
    /// The engine's answer to whether the editor is in a state to run a command now (no modal
    /// operation, project loading or export in progress).
    /// </summary>
    public interface IEditorState
    {
        bool CanEditorExecuteCommand();
    }
}
