/*
 * Lets a FrameworkElement accept a single dragged file and pass its path to a bound
 * ReplaceMediaCommand. OnAttached hooks the element's drag events. DragEnter asks the logic class
 * whether exactly one file was dragged with an extension that suits the bound FileCategory, and
 * whether DragHelper.IsValidExplorerDrag accepts the element. It then caches that verdict and the
 * file path. DragOver and Drop only read that cached state, so a DragEnter must come first for a
 * drop to be acted on.
 */
using System.Windows;
using System.Windows.Input;
using System.Windows.Interactivity;
using WPFCommonFiles.Helpers;
using WPFPropertiesPanel.QuickProperties;
using WPFPropertiesPanel.SelectionLogic;

namespace WPFPropertiesPanel.QuickProperties
{
    internal class QuickPropertiesDropFromExplorerBehavior : Behavior<FrameworkElement>
    {
        public ICommand ReplaceMediaCommand
        {
            get { return (ICommand)GetValue(ReplaceMediaCommandProperty); }
            set { SetValue(ReplaceMediaCommandProperty, value); }
        }
        public static readonly DependencyProperty ReplaceMediaCommandProperty =
            DependencyProperty.Register("ReplaceMediaCommand", typeof(ICommand), typeof(QuickPropertiesDropFromExplorerBehavior));

        public FileCategories FileCategory
        {
            get { return (FileCategories)GetValue(FileCategoryProperty); }
            set { SetValue(FileCategoryProperty, value); }
        }
        public static readonly DependencyProperty FileCategoryProperty =
            DependencyProperty.Register("FileCategory", typeof(FileCategories), typeof(QuickPropertiesDropFromExplorerBehavior));

        private string _fileToDrop = string.Empty;
        private bool _isValidFile = false;
        private QuickPropertiesDropFromExplorerBehaviorLogic _behaviorLogic = new QuickPropertiesDropFromExplorerBehaviorLogic();

        protected override void OnAttached()
        {
            AssociatedObject.Drop += OnDrop;
            AssociatedObject.DragEnter += OnDragEnter;
            AssociatedObject.DragOver += OnDragOver;
            AssociatedObject.DragLeave += OnDragLeave;
        }

        private void OnDrop(object sender, DragEventArgs args)
        {
            // Acts only if the payload is still a file drop and DragEnter judged it valid; the
            // command receives the single cached path.
            if (args.Data.GetDataPresent(DataFormats.FileDrop) && _isValidFile)
            {
                ReplaceMediaCommand.Execute(_fileToDrop);                
                args.Handled = true;
            }
        }

        private void OnDragEnter(object sender, DragEventArgs args)
        {
            string[] arrayOfFilesToDrop = args.Data.GetData(DataFormats.FileDrop) as string[];
            _isValidFile = _behaviorLogic.CanDropFile(arrayOfFilesToDrop, FileCategory) && DragHelper.IsValidExplorerDrag(AssociatedObject);

            if (_isValidFile)
            {
                // CanDropFile returned true only for an array of exactly one entry, so index 0 is
                // that file.
                _fileToDrop = arrayOfFilesToDrop[0];
                // Copy is set only for accepted drags; rejected drags leave Effects as the event
                // supplied them.
                args.Effects = DragDropEffects.Copy;
                args.Handled = true;
            }
        }

        private void OnDragOver(object sender, DragEventArgs e)
        {
            // Marked handled only while the entered drag was valid, so rejected drags reach other
            // handlers unchanged.
            if (_isValidFile)
            {
                e.Handled = true;
            }
        }
        private void OnDragLeave(object sender, DragEventArgs args)
        {
            _fileToDrop = string.Empty;
        }        
    }

    public class QuickPropertiesDropFromExplorerBehaviorLogic
    {
        /// <summary>
        /// Returns false for null, which happens when GetData yields no string array, and for any
        /// count other than one; for example, two files give false. The Visual category checks
        /// visual extensions, and every other category falls through to the audio extension check.
        /// </summary>
        public bool CanDropFile(string[] filesToDrop, FileCategories fileCategory)
        {
            if (filesToDrop == null || filesToDrop.Length != 1 )
            {
                return false;
            }
            else if (fileCategory == FileCategories.Visual)
            {
                return DragHelper.IsValidVisualMediaFileExtension(filesToDrop[0]);
            }
            else
            {
                return DragHelper.IsValidAudioMediaFileExtension(filesToDrop[0]);
            }
        }
    }
}
