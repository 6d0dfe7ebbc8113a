/*
 * Lets a FrameworkElement accept a single file dragged from Explorer and hand its path to
 * ReplaceMediaCommand. DragEnter decides validity once, through the logic class by FileCategory
 * and through DragHelper's explorer-drag check, and caches the first path. DragOver and Drop reuse
 * that cached result rather than checking again, and ReplaceMediaCommand must be bound before a
 * valid drop happens.
 */
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using WPFCommonFiles.Helpers;

namespace WPFCamtasia.Features.QuickProperties
{
    internal class QuickPropertiesDropFromExplorerBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// Path cached at DragEnter and passed as the command parameter on Drop; DragLeave clears
        /// it.
        /// </summary>
        private string _fileToDrop = string.Empty;
        /// <summary>
        /// Written only in DragEnter; DragOver and Drop read it.
        /// </summary>
        private bool _isValidFile;
        private QuickPropertiesDropFromExplorerBehaviorLogic _behaviorLogic = new QuickPropertiesDropFromExplorerBehaviorLogic();

        public ICommand ReplaceMediaCommand
        {
            get { return (ICommand)GetValue(ReplaceMediaCommandProperty); }
            set { SetValue(ReplaceMediaCommandProperty, value); }
        }
        public static readonly DependencyProperty ReplaceMediaCommandProperty = DependencyProperty.Register
            (nameof(ReplaceMediaCommand),
            typeof(ICommand),
            typeof(QuickPropertiesDropFromExplorerBehavior));



        public FileCategories FileCategory
        {
            get { return (FileCategories)GetValue(FileCategoryProperty); }
            set { SetValue(FileCategoryProperty, value); }
        }
        public static readonly DependencyProperty FileCategoryProperty = DependencyProperty.Register
            (nameof(FileCategory),
            typeof(FileCategories),
            typeof(QuickPropertiesDropFromExplorerBehavior));

        protected override void OnAttached()
        {
            AssociatedObject.Drop += OnDrop;
            AssociatedObject.DragEnter += OnDragEnter;
            AssociatedObject.DragOver += OnDragOver;
            AssociatedObject.DragLeave += OnDragLeave;
        }

        private void OnDrop(object sender, System.Windows.DragEventArgs args)
        {
            // Both must hold: the data carries files and DragEnter judged the drag valid.
            // Otherwise the event is left unhandled for other handlers.
            if (args.Data.GetDataPresent(DataFormats.FileDrop) && _isValidFile)
            {
                ReplaceMediaCommand.Execute(_fileToDrop);
                args.Handled = true;
            }
        }

        private void OnDragEnter(object sender, System.Windows.DragEventArgs args)
        {
            var filesToDrop = args.Data.GetData(DataFormats.FileDrop) as string[];
            // CanDropFile only passes when there is exactly one path, so indexing element 0 below
            // stays in range.
            _isValidFile = _behaviorLogic.CanDropFile(filesToDrop, FileCategory) && DragHelper.IsValidExplorerDrag(AssociatedObject);
            if (_isValidFile)
            {
                _fileToDrop = filesToDrop[0];
                args.Effects = DragDropEffects.Copy;
                args.Handled = true;
            }
        }

        private void OnDragOver(object sender, System.Windows.DragEventArgs args)
        {
            // Marking DragOver handled while the drag is valid keeps the routed event from
            // reaching later handlers for the rest of the drag.
            if(_isValidFile)
            {
                args.Handled = true;
            }
        }

        private void OnDragLeave(object sender, System.Windows.DragEventArgs args)
        {
            _fileToDrop = string.Empty;
        }
    }
}
