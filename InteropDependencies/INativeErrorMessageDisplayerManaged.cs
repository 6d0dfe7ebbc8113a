namespace InteropDependencies
{
    /// <summary>
    /// Shows the engine's pending native error message as a dialog (used from the debug menu).
    /// </summary>
    public interface INativeErrorMessageDisplayerManaged
    {
        void DisplayDialog();
    }
}
