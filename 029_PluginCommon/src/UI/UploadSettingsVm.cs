/*
 * Abstract base view model for upload-settings dialogs. It holds the file and folder names, the
 * characters not allowed in a file name, and the prompt flags that UploadSettingsDialogContent
 * binds to and reads. It also adds OK and Cancel buttons whose commands subclasses supply. A
 * subclass turns on folder changing by overriding SelectFolderCommand with a non-null command.
 */
using System.Windows;
using WPFCommonViewModel;
using WPFCommonViewModel.Command;
using static CommonManagedRes.PluginResources;

namespace PluginCommon.UI
{
    public abstract class UploadSettingsVm : PluginDialogViewModel
    {
        protected UploadSettingsVm(string firstButtonText)
        {
            // SelectFolderCommand (through AllowChangingFolder), OkCommand and CancelCommand are
            // all read here, in the base constructor, before the subclass constructor body runs.
            // Their overrides must not depend on fields that body sets, or null will be seen and
            // the no-folder text chosen.
            PromptMeCheckboxText = AllowChangingFolder
                ? Common_UploadSettingsPromptMeCheckboxText
                : Common_UploadSettingsPromptMeNoFolderCheckboxText;

            Buttons.Add(new PluginButtonViewModel(
                            firstButtonText,
                            true,
                            OkCommand));
            Buttons.Add(new PluginButtonViewModel(
                            ButtonTextCancel,
                            false,
                            CancelCommand));
        }

        private string _fileName;

        public string FileName
        {
            get => _fileName;
            set => SetProperty(ref _fileName, value);
        }

        private string _folderName;

        public string FolderName
        {
            get => _folderName;
            set => SetProperty(ref _folderName, value);
        }

        /// <summary>
        /// Defaults to an empty array, so the dialog's IndexOfAny checks find nothing and accept
        /// any non-empty name until a subclass sets it.
        /// </summary>
        public char[] InvalidCharacters { get; protected set; } = { };

        private bool _doneLoadingFolders;

        public bool DoneLoadingFolders
        {
            get => _doneLoadingFolders;
            set => SetProperty(ref _doneLoadingFolders, value);
        }

        private bool _promptForSettings;
        public bool PromptForSettings
        {
            get => _promptForSettings;
            set => SetProperty(ref _promptForSettings, value);
        }

        public override double ContentWidth => double.NaN;
        public override Thickness ContentMargin { get; } = new Thickness(16.0);
        public override Thickness ButtonMargin { get; } = new Thickness(10.0, 12.0, 10.0, 12.0);

        /// <summary>
        /// The dialog content reads this on load to decide whether to focus and select the
        /// file-name box.
        /// </summary>
        public bool ShowFileNamePrompt { get; protected set; }
        public string PromptMeCheckboxText { get; }

        public bool AllowChangingFolder => SelectFolderCommand != null;
        public virtual RelayCommand SelectFolderCommand => null;

        protected abstract RelayCommand OkCommand { get; }
        protected abstract RelayCommand CancelCommand { get; }
    }
}
