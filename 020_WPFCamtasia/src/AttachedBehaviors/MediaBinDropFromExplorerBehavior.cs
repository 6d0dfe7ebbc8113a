/*
 * Accepts supported media files dragged from Explorer onto the media bin. Drag enter filters the
 * paths down to media files and records whether the drag is acceptable. Drop passes a copy of that
 * list through every registered import-media module in turn, then adds the result to the media bin
 * via the main window view model. The list and the flag are kept in fields between events, so a
 * drop depends on the preceding drag enter, and drag leave empties the list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Interactivity;
using ObsaDex.ExtensibilityFramework.Composition;
using WPFCamtasia.ViewModel;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Extensibility;
using WPFCommonFiles.Helpers;

namespace WPFCamtasia.AttachedBehaviors
{
    /// <summary>
    /// Attached behavior for registering a drop validation of media files, and facilitates the drop operations.
    /// </summary>
    class MediaBinDropFromExplorerBehavior : Behavior<FrameworkElement>
    {
        private bool _IsValidDragToMediaBin;
        /// <summary>
        /// Initialised here so that drag leave can clear it even when drag enter returned early.
        /// </summary>
        private List<string> _ValidMediaFiles = new List<string>();
        private IFeatureProvider _featureProvider;

        private MainWindowViewModel _MainWindowVM;
        /// <summary>
        /// Tries the element's own data context first, then the data context of the enclosing main
        /// window. The first non-null result is cached, so the visual tree is searched only until a
        /// view model is found.
        /// </summary>
        public MainWindowViewModel MainWindowVM
        {
            get
            {
                _MainWindowVM = _MainWindowVM ?? AssociatedObject.DataContext as MainWindowViewModel;
                if (_MainWindowVM == null)
                {
                    MainWindow mainwindow = AssociatedObject.FindVisualAncestor<MainWindow>();
                    _MainWindowVM = mainwindow.DataContext as MainWindowViewModel;
                }
                return _MainWindowVM;
            }
        }

        protected override void OnAttached()
        {
            AssociatedObject.Drop += OnDrop;
            AssociatedObject.DragEnter += OnDragEnter;
            AssociatedObject.DragOver += OnDragOver;
            AssociatedObject.DragLeave += OnDragLeave;
            // Captured once on attach; drop uses it to look up the import-media modules.
            _featureProvider = FeatureProvider.Instance;
        }

        /// <summary>
        /// Handle the dropping of supported media files into the media bin.
        /// </summary>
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

            // Copied to an array because each module receives it by ref and may replace it, so
            // each module sees the array left by the one before.
            var files = _ValidMediaFiles.ToArray();
            var modules = _featureProvider.GetModules<IImportMediaModule>();

            foreach (var module in modules)
            {
                module.HandleFiles(ref files);
            }

            // Modules run even for a refused drag, but files reach the media bin only when drag
            // enter judged the drag valid. Marking the event handled then stops it from bubbling
            // to handlers on ancestor elements.
            if (_IsValidDragToMediaBin)
            {
                MainWindowVM.AddFilesToMediaBin(files);

                args.Handled = true;
            }
        }

        private void OnDragEnter(object sender, DragEventArgs args)
        {
            string[] allFiles = args.Data.GetData(DataFormats.FileDrop) as string[];
            if (allFiles == null)
            {
                return;
            }

            _ValidMediaFiles = allFiles.Where(w => DragHelper.IsValidMediaFileExtension(w, true)).ToList();

            // Valid only when at least one media file survived the filter and the drag comes from
            // Explorer.
            _IsValidDragToMediaBin = _ValidMediaFiles.Any() &&
                                     DragHelper.IsValidExplorerDrag(AssociatedObject);

            // An invalid drag is left unhandled, so the event continues to ancestor elements,
            // which may accept it.
            if (_IsValidDragToMediaBin)
            {
                args.Effects = DragDropEffects.Copy;
                args.Handled = true;
            }
        }

        private void OnDragOver(object sender, DragEventArgs args)
        {
            if (_IsValidDragToMediaBin)
            {
                args.Handled = true;
            }
        }

        private void OnDragLeave(object sender, DragEventArgs args)
        {
            _ValidMediaFiles.Clear();
        }
    }
}
