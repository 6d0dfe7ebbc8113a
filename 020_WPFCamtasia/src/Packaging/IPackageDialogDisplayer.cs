namespace WPFCamtasia.Packaging
{
    /// <summary>
    /// Returns the result of the export package dialog.
    /// </summary>
    public interface IPackageDialogDisplayer
    {
        bool DisplayExportPackageDialog(ExportPackageContentViewModel exportPackageContentViewModel);

        /// <summary>
        /// Closes the package dialog if it's showing and the user has just started exporting.
        /// </summary>
        void DismissWithExport();
    }
}
