/*
 * The startup contract for checking, recovering or discarding an auto-saved project.
 */
namespace WPFCommonFiles.Project
{
    public interface IAutoSaveRecoverer
    {
        bool HasRecoverableAutoSave { get; }
        bool ShouldOpenAutoSavedProject { get; set; }
        void CheckForRecoverableAutoSave();
        bool HandleAutoSaveProject();
        void DiscardAutoSavedProject();
    }
}
