/*
 * Code-behind for the export dialog. The view model is set as DataContext after
 * InitializeComponent, so the XAML bindings resolve against it.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using WPFCamtasia.Packaging;

namespace WPFCamtasia.Packaging
{
    [ExcludeFromCodeCoverage]
    public partial class PackageExportWindow : Window
    {
        public PackageExportWindow(ExportPackageContentViewModel exportPackageContentViewModel)
        {
            InitializeComponent();

            DataContext = exportPackageContentViewModel;  
        }
    }
}
