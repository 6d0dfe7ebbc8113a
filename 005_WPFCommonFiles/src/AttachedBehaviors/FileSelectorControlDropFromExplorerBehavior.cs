/*
 * Lets a WPF element accept a single file dragged from Windows Explorer and pass its path to a
 * bound command. DragEnter decides once whether the drag is acceptable, using the logic class and
 * DragHelper, and caches both the verdict and the first file path. DragOver reuses that verdict to
 * show a Copy or None effect. Drop executes ReplaceMediaCommand with the cached path only when the
 * verdict is true. The accepted category and the excluded extensions come from bindable dependency
 * properties.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using SharedManagedTypes.SupportedFileExtensions;
using WPFCommonFiles.Helpers;

namespace WPFCommonFiles.AttachedBehaviors
{
    public class FileSelectorControlDropFromExplorerBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// Verdict computed in OnDragEnter and read by OnDragOver and OnDrop for the rest of the
        /// drag.
        /// </summary>
        private bool _isValidFile;

        protected override void OnAttached()
        {
            AssociatedObject.Drop += OnDrop;
            AssociatedObject.DragEnter += OnDragEnter;
            AssociatedObject.DragOver += OnDragOver;
            AssociatedObject.DragLeave += OnDragLeave;
        }

        public ICommand ReplaceMediaCommand
        {
            get => (ICommand) GetValue(ReplaceMediaCommandProperty);
            set => SetValue(ReplaceMediaCommandProperty, value);
        }

        public SupportedFileCategories SupportedFileCategory
        {
            get => (SupportedFileCategories) GetValue(FileCategoryProperty);
            set => SetValue(FileCategoryProperty, value);
        }

        public IEnumerable<string> UnsupportedFileExtensions
        {
            get => (IEnumerable<string>) GetValue(InvalidFileExtensionsProperty);
            set => SetValue(InvalidFileExtensionsProperty, value);
        }

        public static readonly DependencyProperty ReplaceMediaCommandProperty =
            DependencyProperty.Register("ReplaceMediaCommand", typeof(ICommand),
                typeof(FileSelectorControlDropFromExplorerBehavior));

        public static readonly DependencyProperty FileCategoryProperty =
            DependencyProperty.Register("SupportedFileCategory", typeof(SupportedFileCategories),
                typeof(FileSelectorControlDropFromExplorerBehavior));

        /// <summary>
        /// Registered under the name UnsupportedFileExtensions; the default is an empty list, so by
        /// default no extension is excluded.
        /// </summary>
        public static readonly DependencyProperty InvalidFileExtensionsProperty =
            DependencyProperty.Register("UnsupportedFileExtensions", typeof(IEnumerable<string>),
                typeof(FileSelectorControlDropFromExplorerBehavior),
                new PropertyMetadata(new List<string>()));

        private void OnDrop(object sender, DragEventArgs args)
        {
            if (args.Data.GetDataPresent(DataFormats.FileDrop) && _isValidFile)
            {
                // Runs with the path cached at drag enter, not with the path in this event's data.
                ReplaceMediaCommand.Execute(_fileToDrop);
                args.Handled = true;
            }
        }

        private void OnDragEnter(object sender, DragEventArgs args)
        {
            // A drag that carries no file list yields null here, which CanDropFile rejects.
            var files = args.Data.GetData(DataFormats.FileDrop) as string[];
            _isValidFile =
                _logic.CanDropFile(files, SupportedFileCategory, UnsupportedFileExtensions)
                && DragHelper.IsValidExplorerDrag(AssociatedObject);
            args.Handled = true;

            if (_isValidFile)
            {
                // The index is in range because CanDropFile only returns true for exactly one
                // file.
                _fileToDrop = files[0];
                args.Effects = DragDropEffects.Copy;
            }
            else
            {
                args.Effects = DragDropEffects.None;
            }
        }

        private void OnDragOver(object sender, DragEventArgs args)
        {
            args.Handled = true;

            if (_isValidFile)
            {
                args.Effects = DragDropEffects.Copy;
            }
            else
            {
                args.Effects = DragDropEffects.None;
            }
        }

        /// <summary>
        /// Only the cached path is cleared; _isValidFile keeps its value until the next DragEnter.
        /// </summary>
        private void OnDragLeave(object sender, DragEventArgs args)
        {
            _fileToDrop = string.Empty;
        }

        private readonly FileSelectorControlDropFromExplorerBehaviorLogic _logic =
            new FileSelectorControlDropFromExplorerBehaviorLogic();

        private string _fileToDrop = string.Empty;
    }
}
