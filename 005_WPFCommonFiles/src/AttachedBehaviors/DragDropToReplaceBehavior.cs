/*
 * Lets a framework element take one dropped file and pass its path to ReplaceCommand. The drag may
 * come from the shell as FileDrop paths or from the application's own library and asset panel as a
 * serialized string. Settings arrive through dependency properties, and on each DragEnter a new
 * DragDropToReplaceBehaviorLogic is built from their current values, so a property change applies
 * from the next drag. DragEnter checks the drag source, resolves the file list and lets the logic
 * choose Copy or None. DragOver repeats that effect, Drop runs the command through the logic, and
 * DragLeave clears the chosen file.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using InteropDependencies.AssetLibrary;
using Microsoft.Xaml.Behaviors;
using SharedManagedTypes.SupportedFileExtensions;
using WPFCommonFiles.Drags;
using WPFCommonFiles.Helpers;
using WPFSharedFiles.Paths;

namespace WPFCommonFiles.AttachedBehaviors
{
    public partial class DragDropToReplaceBehavior : Behavior<FrameworkElement>
    {
        /// <summary>
        /// This command receives the path of the dropped file as its parameter.
        /// </summary>
        public static readonly DependencyProperty ReplaceCommandProperty =
            DependencyProperty.Register("ReplaceCommand", typeof(ICommand), typeof(DragDropToReplaceBehavior));
        /// <summary>
        /// Selects which extension test CanDropFile applies.
        /// </summary>
        public static readonly DependencyProperty SupportedFileCategoryProperty = DependencyProperty.Register(
            "SupportedFileCategory", typeof(SupportedFileCategories), typeof(DragDropToReplaceBehavior));
        /// <summary>
        /// Entries are compared in lowercase "*.ext" form, for example "*.gif". The default is
        /// empty, so nothing is excluded.
        /// </summary>
        public static readonly DependencyProperty UnsupportedFileExtensionsProperty = DependencyProperty.Register(
            "UnsupportedFileExtensions", typeof (IEnumerable<string>), typeof (DragDropToReplaceBehavior),
            new PropertyMetadata(Enumerable.Empty<string>()));
        public static readonly DependencyProperty PathHelperProperty = DependencyProperty.Register(
            "PathHelper", typeof (IPathHelper), typeof (DragDropToReplaceBehavior));
        /// <summary>
        /// Asset-panel drags are expanded into source files through this retriever; when it is
        /// null, those drags resolve to no files and are refused.
        /// </summary>
        public static readonly DependencyProperty AssetMediaRetrieverProperty = DependencyProperty.Register(
            "AssetMediaRetriever", typeof (IAssetMediaRetriever), typeof (DragDropToReplaceBehavior));
        /// <summary>
        /// The logic constructor throws ArgumentNullException when this or ReplaceCommand is unset,
        /// and that happens on DragEnter.
        /// </summary>
        public static readonly DependencyProperty SupportedFileExtensionCheckerProperty = DependencyProperty.Register(
            "SupportedFileExtensionChecker", typeof (ISupportedFileExtensionChecker), typeof (DragDropToReplaceBehavior));

        private DragDropToReplaceBehaviorLogic _logic;


        protected override void OnAttached()
        {
            AssociatedObject.Drop += OnDrop;
            AssociatedObject.DragEnter += OnDragEnter;
            AssociatedObject.DragOver += OnDragOver;
            AssociatedObject.DragLeave += OnDragLeave;
        }

        public ICommand ReplaceCommand
        {
            get => (ICommand)GetValue(ReplaceCommandProperty);
            set => SetValue(ReplaceCommandProperty, value);
        }

        public SupportedFileCategories SupportedFileCategory
        {
            get => (SupportedFileCategories)GetValue(SupportedFileCategoryProperty);
            set => SetValue(SupportedFileCategoryProperty, value);
        }

        public IEnumerable<string> UnsupportedFileExtensions
        {
            get => (IEnumerable<string>)GetValue(UnsupportedFileExtensionsProperty);
            set => SetValue(UnsupportedFileExtensionsProperty, value);
        }

        public IPathHelper PathHelper
        {
            get => (IPathHelper)GetValue(PathHelperProperty);
            set => SetValue(PathHelperProperty, value);
        }
        public IAssetMediaRetriever AssetMediaRetriever
        {
            get => (IAssetMediaRetriever)GetValue(AssetMediaRetrieverProperty);
            set => SetValue(AssetMediaRetrieverProperty, value);
        }
        public ISupportedFileExtensionChecker SupportedFileExtensionChecker
        {
            get => (ISupportedFileExtensionChecker)GetValue(SupportedFileExtensionCheckerProperty);
            set => SetValue(SupportedFileExtensionCheckerProperty, value);
        }

        private bool IsDragFromExplorer(IDataObject dataObject)
        {
            // FileDrop data means the drag carries file paths from the shell.
            return dataObject.GetDataPresent(DataFormats.FileDrop);
        }

        private bool IsDragFromTools(IDataObject dataObject)
        {
            // The application's own drags carry a serialized string in this format.
            return dataObject.GetDataPresent(DataFormats.StringFormat);
        }

        /// <summary>
        /// The files of a drag from the explorer, or those a drag from the tools stands for.
        /// </summary>
        private string[] GetFilesToDrop(IDataObject dataObject)
        {
            // Explorer is checked first, so data carrying both formats is treated as a file drop.
            if (IsDragFromExplorer(dataObject))
            {
                // An empty array makes CanDropFile see zero files and refuse the drop.
                return dataObject.GetData(DataFormats.FileDrop) as string[] ?? new string[0];
            }

            return _logic.GetFilesDraggedFromToolsToDrop(dataObject.GetData(DataFormats.StringFormat) as string);
        }

        private bool IsValidDrag(IDataObject dataObject)
        {
            if (dataObject is null)
            {
                return false;
            }

            if (IsDragFromExplorer(dataObject))
            {
                // For shell drags, validity is decided by DragHelper from the target element.
                return DragHelper.IsValidExplorerDrag(AssociatedObject);
            }

            if (IsDragFromTools(dataObject))
            {
                var dragData = dataObject.GetData(DataFormats.StringFormat) as string;
                // For tool drags, the string is decoded, and only library and asset-panel sources
                // pass.
                return _logic.IsValidDragFromTools(dragData);
            }
            return false;
        }

        private void OnDrop(object sender, DragEventArgs args)
        {
            // The drop is left unhandled when the data does not match a known source, so other
            // handlers can still take it.
            if (!IsValidDrag(args.Data))
            {
                return;
            }

            // This uses the logic built on DragEnter, which already holds the file chosen for this
            // drag.
            _logic.OnDrop();
            args.Handled = true;
        }

        private void OnDragEnter(object sender, DragEventArgs args)
        {
            // The logic is rebuilt on each entry so that it holds the latest property values and
            // starts from a fresh validity state.
            _logic = new DragDropToReplaceBehaviorLogic(new DragDataSerializer(), SupportedFileExtensionChecker, ReplaceCommand)
            {
                SupportedFileCategory = SupportedFileCategory,
                UnsupportedFileExtensions = UnsupportedFileExtensions,
                AssetMediaRetriever = AssetMediaRetriever
            };

            if (!IsValidDrag(args.Data))
            {
                return;
            }

            string[] files = GetFilesToDrop(args.Data);
            // The logic keeps the file only when exactly one file passes its checks.
            _logic.OnDragEnter(files);

            args.Handled = true;
            // The effect is Copy for an acceptable file and None otherwise.
            args.Effects = _logic.GetDragDropEffects();
        }

        private void OnDragOver(object sender, DragEventArgs args)
        {
            args.Handled = true;
            // This repeats the effect decided on DragEnter, so the cursor stays the same while
            // moving over the element.
            args.Effects = _logic.GetDragDropEffects();
        }

        private void OnDragLeave(object sender, DragEventArgs args)
        {
            _logic.OnDragLeave();
        }
    }
}
