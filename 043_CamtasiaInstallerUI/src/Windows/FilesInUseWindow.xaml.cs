/*
 * Hosts the files-in-use dialog. The constructor loads the markup, builds the view model from the
 * bootstrapper and the file list, and makes it the data context. FilesInUseOptionSelected exposes
 * the option held by that view model, and a left-button press drags the window.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using CamtasiaInstallerUI.DataTypes;
using CamtasiaInstallerUI.Interfaces;
using CamtasiaInstallerUI.ViewModel;

namespace CamtasiaInstallerUI.Windows
{
    /// <summary>
    /// Interaction logic for FilesInUseWindow.xaml
    /// </summary>
    public partial class FilesInUseWindow : Window
    {
        public FilesInUseWindow(ICamtasiaBootstrapperApplication bootstrapper, IList<string> files)
        {
            this.InitializeComponent();
            this.ViewModel = new FilesInUseViewModel(bootstrapper, files);
        }

        private void FilesInUseWindow_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        public FilesInUseViewModel ViewModel
        {
            // The as-cast yields null if the DataContext is replaced with another type.
            get { return this.DataContext as FilesInUseViewModel; }

            set { this.DataContext = value; }
        }

        public FilesInUseOption FilesInUseOptionSelected => this.ViewModel.FilesInUseOption;
    }
}
