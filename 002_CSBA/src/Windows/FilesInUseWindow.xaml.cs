/*
 * Window hosting the files-in-use dialog: it creates its view model from the bootstrapper and the
 * file list, and lets the window be dragged. It also exposes the chosen option for the caller to
 * read.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using CSBA.Interfaces;
using CSBA.ViewModel;

namespace CSBA.Windows
{
    /// <summary>
    /// Interaction logic for FilesInUseWindow.xaml
    /// </summary>
    public partial class FilesInUseWindow : Window
    {
        public FilesInUseWindow(ICamtasiaBootstrapperApplication bootstrapper, IList<string> files)
        {
            InitializeComponent();

            ViewModel = new FilesInUseViewModel(bootstrapper, files);
        }

        private void FilesInUseWindow_OnMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            this.DragMove();
        }

        public FilesInUseViewModel ViewModel
        {
            // Returns null if DataContext holds anything else, which would make
            // FilesInUseOptionSelected throw.
            get => DataContext as FilesInUseViewModel;
            set => DataContext = value;
        }

        public FilesInUseOption FilesInUseOptionSelected => ViewModel.FilesInUseOption;
    }
}
