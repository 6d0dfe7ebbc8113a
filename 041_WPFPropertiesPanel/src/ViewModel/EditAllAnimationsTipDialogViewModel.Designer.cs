namespace WPFPropertiesPanel.ViewModel {
    internal class EditAllAnimationsTipDialogViewModel : WPFSharedFiles.Dialogs.ReusableDialogViewModel {
        
        public EditAllAnimationsTipDialogViewModel()
        {
            HeaderText = WPFElementsRes.Properties.Resources.IDS_EditAllAnimations_Tip_HeaderText;
            ShowWindowCloseButton = false;
            ShowCheckbox = true;
            ShowPrimaryActionButton = true;
            ShowSecondaryActionButton = true;
            PrimaryButtonText = WPFElementsRes.Properties.Resources.IDS_Yes;
            SecondaryButtonText = WPFElementsRes.Properties.Resources.IDS_No;
        }
      }
}
