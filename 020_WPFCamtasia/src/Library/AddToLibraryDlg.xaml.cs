/*
 * Dialog content for adding an asset to a user library: it builds its view model from the
 * constructor inputs plus the name text box found in markup, and reads the user's choice back from
 * it.
 */
using System.Collections.Generic;
using System.Windows.Controls;
using NeverTranslateNS;
using WPFCommonFiles.Library;
using WPFSharedFiles.Dialogs;

namespace WPFCamtasia.Library
{
    public partial class AddToLibraryDlg : ReusableDialogContent
    {
        public AddToLibraryDlg(IEnumerable<AssetViewModel> userLibraryViewModels, AssetViewModel selectedLibraryViewModel, string initialAssetName, bool showSizeButtons)
        {
            InitializeComponent();
            var textBox = FindName(NeverTranslateClass.NeverTranslate("Part_AssetNameTextBox")) as TextBox;
            ViewModel = new AddToLibraryDlgViewModel(userLibraryViewModels, selectedLibraryViewModel, textBox, initialAssetName, showSizeButtons);
        }

        /// <summary>
        /// Null if ViewModel is some other type.
        /// </summary>
        public LibraryChoice AddToLibraryChoice => (ViewModel as AddToLibraryDlgViewModel)?.GetChoice();
    }
}
