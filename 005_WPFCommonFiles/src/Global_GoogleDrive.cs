/*
 * Declares a parameterless, void delegate type for a callback that shows an import dialog.
 */
namespace WPFCommonFiles
{
    public delegate void ShowGoogleDriveImportDialogFunction();

}
