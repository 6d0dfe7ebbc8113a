/*
 * Shows the edit-all-animations tip dialog, returning a bool, and exposes ShowTipAgain.
 */
namespace WPFCommonFiles.EditAllAnimations
{
    public interface IEditAllAnimationsDialogDisplayer
    {
        bool DisplayEditAllAnimationsTipDialog();
        bool ShowTipAgain { get; }
    }
}
