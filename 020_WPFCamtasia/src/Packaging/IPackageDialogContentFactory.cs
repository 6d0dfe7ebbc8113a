using System.Collections.Generic;

namespace WPFCamtasia.Packaging
{
    /// <summary>
    /// Creates the view model that is the <see cref="IDialogCompatibleContentViewModel"/> for the export package dialog.
    /// </summary>
    public interface IPackageDialogContentFactory
    {
        /// <summary>
        /// Creates a ViewModel to use for the export package dialog.
        /// </summary>
        /// <param name="packageExportContents">The package contents that will be available to export.</param>
        /// <param name="packageDialogDisplayer">The component that displays the package export dialog. May be null.</param>
        ExportPackageContentViewModel CreateExportPackageContentViewModel(IEnumerable<IPackageExportContent> packageExportContents,
                                                                          IPackageDialogDisplayer packageDialogDisplayer);
    }
}
