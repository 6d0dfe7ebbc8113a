/*
 * Exporter dialog content that takes its view model in the constructor. Once loaded, it calls
 * Initialize on the DataContext when that object implements ISupportsInitialize.
 */
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using WPFCommonFiles.Interfaces;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Exporter
{
    [ExcludeFromCodeCoverage]
    public partial class ExporterDialog : ReusableDialogContent
    {
        public ExporterDialog(ExporterDialogViewModel vm)
        {
            InitializeComponent();
            ViewModel = vm;
        }

        private void ExporterDialog_Loaded(object sender, RoutedEventArgs e)
        {
            if (DataContext is ISupportsInitialize viewModel)
            {
                viewModel.Initialize();
            }
        }
    }
}
