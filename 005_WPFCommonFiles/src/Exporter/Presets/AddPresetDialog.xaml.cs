/*
 * Hosts the dialog for naming a new exporter preset. The constructor builds the markup, finds the
 * name text box, and hands it to a new view model along with the services and the file type.
 */
using System.Windows.Controls;
using NeverTranslateNS;
using WPFCommonFiles.Interfaces;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Exporter.Presets
{
    public partial class AddPresetDialog : ReusableDialogContent
    {
        public AddPresetDialog(IExporterPresetsService exporterPresetsService, IReusableDialogWrapper reusableDialogWrapper, ExporterFileType fileType)
        {
            InitializeComponent();
            // FindName gives null if no element has this name, and the as-cast also gives null if
            // the element is not a TextBox.
            var presetNameTextBox = FindName(NeverTranslateClass.NeverTranslate("PresetNameTextBox")) as TextBox;
            ViewModel = new AddPresetDialogViewModel(exporterPresetsService, reusableDialogWrapper, fileType, presetNameTextBox);
        }

        /// <summary>
        /// Each edit re-checks whether OK may be clicked.
        /// </summary>
        private void PresetNameTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            (ViewModel as AddPresetDialogViewModel)?.PresetNameTextChangedCommand.Execute();
        }
    }
}
