/*
 * Lets a window accept files dragged in from Explorer. Drag enter sorts the dragged paths into
 * project files and library zips and decides once whether the drag is acceptable. Drag over reuses
 * that decision for the cursor, and drop hands the remembered lists to the main window view model.
 * The lists and the validity flag live in fields between events, so a drop relies on drag enter
 * having run for the same drag. Drag leave clears the lists and the over-window flag.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Interactivity;
using WPFCamtasia.Library;
using WPFCamtasia.ViewModel;
using WPFCommonFiles.Helpers;

namespace WPFCamtasia.AttachedBehaviors
{
    /// <summary>
    /// Attached behavior for registering a drop validation of project and zip files dropped on the window, and facilitates the drop operations.
    /// </summary>
    class DropProjectOrZipFromExplorerBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// Both lists start empty so that drop and drag leave can query or clear them before any
        /// drag enter has filled them.
        /// </summary>
        public DropProjectOrZipFromExplorerBehavior()
        {
            _ValidProjectFiles = new List<string>();
            _ValidLibzipFiles = new List<string>();
        }

        private List<string> _ValidProjectFiles;
        private List<string> _ValidLibzipFiles;
        /// <summary>
        /// Set only in drag enter and read by drag over, so the cursor stays the same for the whole
        /// drag without inspecting the data on every move.
        /// </summary>
        private bool _IsValidDragToWindow;

        private MainWindowViewModel MainWindowVM
        {
            get
            {
                // Read from the element's data context on each access; it is null when that
                // context is not the main window view model.
                return AssociatedObject.DataContext as MainWindowViewModel;
            }
        }

        protected override void OnAttached()
        {
            AssociatedObject.Drop += OnDrop;
            AssociatedObject.DragEnter += OnDragEnter;
            AssociatedObject.DragOver += OnDragOver;
            AssociatedObject.DragLeave += OnDragLeave;
        }
       
        private void OnDrop(object sender, DragEventArgs args)
        {
            if (MainWindowVM == null)
            {
                return;
            }

            if (!args.Data.GetDataPresent(DataFormats.FileDrop))
            {
                return;
            }

            MainWindowVM.BringWindowToFront();
            // The drag ends here, so the over-window flag raised in drag enter is reset before the
            // view model acts.
            MainWindowVM.IsExplorerDragOverWindow = false;

            // Library zips take priority: if any were dragged, they are all imported together and
            // any project file in the same drag is ignored. Otherwise the single project file
            // accepted in drag enter is opened.
            if (_ValidLibzipFiles.Any())
            {
                MainWindowVM.DropLibzipsFromExplorer(_ValidLibzipFiles);
                return;
            }

            MainWindowVM.DropProjectOrZipFromExplorer(_ValidProjectFiles.First());
        }

        private void OnDragEnter(object sender, DragEventArgs args)
        {
            if (!args.Data.GetDataPresent(DataFormats.FileDrop))
            {
                args.Effects = DragDropEffects.None;
                args.Handled = true;
                // Resetting the flag keeps drag over from showing a copy cursor left over from an
                // earlier drag.
                _IsValidDragToWindow = false;
                return;
            }

            MainWindowVM.IsExplorerDragOverWindow = true;

            string[] allFiles = args.Data.GetData(DataFormats.FileDrop) as string[];
            if (allFiles == null)
            {
                return;
            }

            // Each path is tested against both filters separately, and paths matching neither are
            // discarded.
            _ValidProjectFiles = allFiles.Where(file => DragHelper.IsValidProjectFileExtension(file)).ToList();
            _ValidLibzipFiles = allFiles.Where(file => LibraryHelper.HasValidLibzipExtension(file)).ToList();

            // The drag is accepted from Explorer with at least one library zip, or with exactly
            // one project file. For example, two project files and no zips give a count of 2, so
            // the drag is refused, because drop opens only one project.
            _IsValidDragToWindow = DragHelper.IsValidExplorerDrag(AssociatedObject) &&
                                   (_ValidLibzipFiles.Any() || _ValidProjectFiles.Count == 1);

            args.Effects = _IsValidDragToWindow ? DragDropEffects.Copy : DragDropEffects.None;

            args.Handled = true;
        }

        private void OnDragOver(object sender, DragEventArgs args)
        {
            args.Effects = _IsValidDragToWindow ? DragDropEffects.Copy : DragDropEffects.None;
            args.Handled = true;
        }

        private void OnDragLeave(object sender, DragEventArgs args)
        {
            MainWindowVM.IsExplorerDragOverWindow = false;

            // Clearing here keeps paths from a drag that left the window from reaching a later
            // drop.
            _ValidProjectFiles.Clear();
            _ValidLibzipFiles.Clear();

            args.Handled = true;
        }
    }
}
