/*
 * Opens a modal dialog that lists the user's LUT files for deletion. Any LUT currently used on the
 * timeline is marked as not removable. The code collects the in-use file names from the properties
 * panel and turns each user LUT source into a RemovableFile. It hands those files, with the LUT
 * dialog texts, to the shared file remover dialog and returns the dialog's result.
 */
using System;
using System.Linq;
using System.Windows;
using InteropDependencies.PropertiesPanel;
using SystemWrapper.IO;
using WPFCommonFiles.CustomControls;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Dialogs;

namespace WPFCommonFiles.LUTs
{
    public class LUTFileRemover : ILUTFileRemover
    {
        private readonly ILUTFileSourcePopulator _lutFileSourcePopulator;
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IReusableDialogWrapper _reusableDialogWrapper;

        public LUTFileRemover(ILUTFileSourcePopulator lutFileSourcePopulator, IPropertiesPanel propertiesPanel, IReusableDialogWrapper reusableDialogWrapper)
        {
            _lutFileSourcePopulator = lutFileSourcePopulator ?? throw new ArgumentNullException(nameof(lutFileSourcePopulator));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
        }

        public bool Remove()
        {
            var filesToExclude = _propertiesPanel.GetLUTFilesOnTimeline();

            // The in-use check compares bare file names, not full paths. A user LUT is therefore
            // locked whenever its file name matches any LUT on the timeline.
            var removableFiles = _lutFileSourcePopulator.PopulateUser().Select(s => new RemovableFile(s.DisplayName, s.FilePath, !filesToExclude.Contains(s.FileName)));

            var dialogContent = new FileRemoverDialog(new FileRemoverDialogViewModel(new FileWrap(), new ReusableDialogWrapper(), removableFiles, new LUTFileRemoverDialogTextProvider()));

            // The dialog is shown modally with the main window as owner, and its bool result is
            // passed straight back.
            return _reusableDialogWrapper.ShowModal(dialogContent, Application.Current.MainWindow, false);
        }
    }
}
