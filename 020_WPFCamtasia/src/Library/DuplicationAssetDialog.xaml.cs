/*
 * Asks the user how to resolve a name conflict when copying an item into a library: keep both,
 * overwrite or cancel, with a checkbox to apply the answer to all. The view model builds the
 * message from the source item's name, stripped of its asset folder extension, and picks the asset
 * or folder wording. When Choice is read, it turns the clicked button and checkbox state into a
 * DuplicateAssetChoice.
 */
using System.Windows;
using System.Windows.Controls;
using WPFCommonFiles;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.Library
{
    /// <summary>
    /// Interaction logic for DuplicationAssetDialog.xaml
    /// </summary>
    public partial class DuplicationAssetDialog : ReusableDialogContent
    {
        public DuplicationAssetDialog(string srcItemName, bool destIsAsset)
        {
            ViewModel = new DuplicationAssetDialogViewModel(srcItemName, destIsAsset);
            InitializeComponent();
        }

        public DuplicateAssetChoice DuplicateAssetChoice => (ViewModel as DuplicationAssetDialogViewModel)?.Choice;
    }

    class DuplicationAssetDialogViewModel : ReusableDialogViewModel
    {
        private string _DuplicationAssetText;
        public string DuplicationAssetText
        {
            get => _DuplicationAssetText;
            set
            {
                SetProperty(ref _DuplicationAssetText, value);
            }
        }
        DuplicateAssetChoice _choice = new DuplicateAssetChoice();

        public DuplicationAssetDialogViewModel(string srcItemName, bool destIsAsset)
        {
            // The header fills the resource's placeholder with a fixed name literal.
            HeaderText = string.Format(Resources.IDS_Camtasia_Library, "Camtasia");
            ShowWindowCloseButton = true;
            ShowCheckbox = true;
            ShowPrimaryActionButton = true;
            ShowSecondaryActionButton = true;
            ShowThirdActionButton = true;
            CheckboxText = Resources.IDS_ApplyToAll;
            PrimaryButtonText = Resources.IDS_Button_KeepBoth;
            SecondaryButtonText = Resources.IDS_Button_Overwrite;
            ThirdButtonText = Resources.IDS_Cancel;

            srcItemName = LibraryHelper.RemoveAssetFolderExtension(srcItemName);
            // destIsAsset picks the asset message, otherwise the folder message; both take the
            // stripped name as their only argument.
            if (destIsAsset)
            {
                DuplicationAssetText = string.Format(Resources.IDS_Duplication_Asset_Msg, srcItemName);
            }
            else
            {
                DuplicationAssetText = string.Format(Resources.IDS_Duplication_Folder_Msg, srcItemName);
            }
        }

        /// <summary>
        /// Read after the dialog closes; the close button or Cancel both give CopyOption.CancelCopy,
        /// because any button other than Primary or Secondary falls through to Cancel.
        /// </summary>
        public DuplicateAssetChoice Choice
        {
            get
            {
                // Recomputed on every read from the current button and checkbox state, updating
                // the same _choice instance each time.
                _choice.ApplyToAll = CheckBoxChecked;
                _choice.Option = ButtonClicked == ReusableDialogButtonType.PrimaryButton ?
                    CopyOption.KeepBoth :
                    ButtonClicked == ReusableDialogButtonType.SecondaryButton ?
                    CopyOption.Overwrite :
                    CopyOption.CancelCopy;
                return _choice;
            }
        }
    }
}
