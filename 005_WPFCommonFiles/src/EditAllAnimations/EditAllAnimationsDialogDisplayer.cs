/*
 * Shows the tip dialog modally and returns its result. ShowTipAgain reads the checkbox of the most
 * recently shown dialog, so it must be read only after DisplayEditAllAnimationsTipDialog has run.
 */
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.EditAllAnimations
{
    public class EditAllAnimationsDialogDisplayer : IEditAllAnimationsDialogDisplayer
    {
        private EditAllAnimationsTipDialog _dialog;

        public bool DisplayEditAllAnimationsTipDialog()
        {
            _dialog = new EditAllAnimationsTipDialog();
            return (ReusableDialog.ShowModal(_dialog));
        }

        public bool ShowTipAgain => !_dialog.ViewModel.CheckBoxChecked;
    }
}
