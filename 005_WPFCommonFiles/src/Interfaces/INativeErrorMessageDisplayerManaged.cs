/*
 * Shows a dialog through one parameterless call; IEditorInterop hands it out from
 * GetDebugDialogProviderGate.
 */
namespace WPFCommonFiles.Interfaces
{
    public interface INativeErrorMessageDisplayerManaged
    {
        void DisplayDialog();
    }
}
