/*
 * Declares a parameterless call that shows a dialog and returns nothing.
 */
namespace WPFCommonFiles.Snagit;

public interface ISnagitDialogDisplayer
{
    void ShowEditInSnagitDialog();
}
