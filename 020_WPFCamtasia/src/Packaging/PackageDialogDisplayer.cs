/*
 * Shows the export dialog modally, centred over the application's main window. It keeps a
 * reference to the open window so that the dialog's own view model can later close it with an
 * accepted result.
 */
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;

namespace WPFCamtasia.Packaging
{
    [ExcludeFromCodeCoverage]
    public class PackageDialogDisplayer : IPackageDialogDisplayer
    {
        private PackageExportWindow _exportDialog;
        public bool DisplayExportPackageDialog(ExportPackageContentViewModel exportPackageContentViewModel)
        {
            _exportDialog = new PackageExportWindow(exportPackageContentViewModel)
            {
                Owner = Application.Current.MainWindow,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            // A null result from ShowDialog is treated the same as a rejected dialog.
            return _exportDialog.ShowDialog() ?? false;
        }

        public void DismissWithExport()
        {
            if (_exportDialog != null)
            {
                // Setting DialogResult to true makes the pending ShowDialog call return true, and
                // that is what starts the export.
                _exportDialog.DialogResult = true;
                _exportDialog.Close();
            }
        }
    }
}
