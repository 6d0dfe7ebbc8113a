/*
 * Tip dialog content whose view model is assigned before its XAML is loaded.
 */
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.EditAllAnimations;

public partial class EditAllAnimationsTipDialog : ReusableDialogContent
{
    public EditAllAnimationsTipDialog()
    {
        ViewModel = new WPFCommonFiles.ViewModel.EditAllAnimationsTipDialogViewModel();
        InitializeComponent();
    }
}
