/*
 * Static helpers for the library UI and for asset paths. The scrolling and bring-into-view helpers
 * find named controls in the main window's visual tree and return quietly when any lookup finds
 * nothing. Bringing an asset into view queues one dispatcher call per ancestor, outermost first,
 * so each level is expanded and laid out before the next one is searched. The string helpers test,
 * add and strip a case-insensitive ".asset" folder suffix and test for ".libzip". UpdateDateInfo
 * rolls the latest child dates up into each folder.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using JetBrains.Annotations;
using NeverTranslateNS;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Library;

namespace WPFCamtasia.Library
{
    public static class LibraryHelper
    {
        [PublicAPI]
        public static void ScrollLibraryView(bool searchView, bool toTop)
        {
            if ((Application.Current is null) || (Application.Current.MainWindow is null))
            {
                return;
            }

            // The chosen name must match the Name of a UserControl in the main window, and the
            // scroll viewer is then searched only inside that view.
            var nameOfViewToScroll = searchView ? NeverTranslateClass.NeverTranslate("LibrarySearchResultsView") : NeverTranslateClass.NeverTranslate("LibraryDefaultView");
            var libraryView = Application.Current.MainWindow.FindChildInVisualTree<UserControl>(child => (child as UserControl).Name == nameOfViewToScroll);

            if (libraryView is null)
            {
                return;
            }

            var scrollViewer = libraryView.FindChildInVisualTree<ScrollViewer>(child => (child as ScrollViewer).Name == NeverTranslateClass.NeverTranslate("LibraryScrollViewer"));
            if (scrollViewer is null)
            {
                return;
            }

            if (toTop)
            {
                scrollViewer.ScrollToTop();
            }
            else
            {
                scrollViewer.ScrollToBottom();
            }
        }

        [PublicAPI]
        public static void BringAssetIntoView([NotNull] AssetViewModel asset)
        {
            if ((Application.Current is null) || (Application.Current!.Dispatcher is null))
            {
                return;
            }

            // Builds the chain from the topmost non-library ancestor down to the asset itself. The
            // walk stops at the first library ancestor or at null. Example: an asset in folder B,
            // which is inside folder A, which is inside a library, gives [A, B, asset].
            List<AssetViewModel> parentList = new List<AssetViewModel> { asset };

            var parent = asset.Parent;
            while ((parent is not null) && (parent.IsALibrary == false))
            {
                parentList.Insert(0, parent);
                parent = parent.Parent;
            }

            foreach (var item in parentList)
            {
                // Each level gets its own call at Background priority, which runs after pending
                // layout and render work. This lets the expansion done for one level create its
                // TreeViewItems before the next level is looked up.
                Action d = () => BringAssetIntoViewHelper(item);
                Application.Current.Dispatcher.BeginInvoke(d, System.Windows.Threading.DispatcherPriority.Background);
            }
        }

        private static void BringAssetIntoViewHelper([NotNull] AssetViewModel asset)
        {
            // Nothing happens for a top-level asset or for one whose parent is a category.
            if ((asset is null) || (asset.Parent is null) || asset.Parent.IsACategory || (Application.Current is null) || (Application.Current.MainWindow is null))
            {
                return;
            }
            var libraryTreeView = Application.Current.MainWindow.FindChildInVisualTree<TreeView>(child => (child as TreeView).Name == NeverTranslateClass.NeverTranslate("LibraryTreeView"));
            if (libraryTreeView is null)
            {
                return;
            }

            // If the parent's container has not been generated yet, the method stops here.
            var treeViewItem = libraryTreeView.FindChildInVisualTree<TreeViewItem>(child => (child as TreeViewItem).DataContext == asset.Parent);
            if (treeViewItem is null)
            {
                return;
            }

            // Expanding the parent and forcing layout generates the panel that holds the parent's
            // children, so the panel can be found next.
            asset.Parent.IsExpanded = true;
            treeViewItem.UpdateLayout();

            var stackPanel = treeViewItem.FindChildInVisualTree<VirtualizingStackPanel>();
            if (stackPanel is null)
            {
                return;
            }

            // The panel scrolls by this index, so the order of Children must match the order of
            // the panel's items.
            int indexOfLibraryTreeViewItem = asset.Parent.Children.ToList().FindIndex(child => child == asset);
            if (indexOfLibraryTreeViewItem >= 0)
            {
                // An out-of-range index is swallowed, and the view is simply left unscrolled.
                try
                {
                    stackPanel.BringIndexIntoViewPublic(indexOfLibraryTreeViewItem);
                }
                catch (ArgumentOutOfRangeException)
                {
                }
            }

            // An expanded folder also has its own container brought into view, using an empty rect
            // at its top-left corner.
            if (asset.IsFolder && asset.IsExpanded)
            {
                var newItem = treeViewItem.FindChildInVisualTree<TreeViewItem>(child => (child as TreeViewItem).DataContext == asset);
                newItem?.BringIntoView(new Rect(0, 0, 0, 0));
            }
        }

        [PublicAPI]
        public static bool HasAssetFolderExtension(string? assetFolder)
        {
            if (string.IsNullOrEmpty(assetFolder))
            {
                return false;
            }

            // Trailing separators are trimmed first, so "Clips.asset\" counts. The comparison
            // ignores case. A string shorter than six characters, such as "asset", returns false
            // before Substring runs.
            assetFolder = assetFolder!.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            var assetFolderExtensionLength = ".asset".Length;
            checked
            {
                if (assetFolder.Length < assetFolderExtensionLength)
                {
                    return false;
                }

                return assetFolder.Substring(assetFolder.Length - assetFolderExtensionLength)
                    .Equals(".asset", StringComparison.InvariantCultureIgnoreCase);
            }
        }

        [PublicAPI]
        public static string AddAssetFolderExtension(string assetFolder)
        {
            // Null and empty input are returned unchanged. "Clips" becomes "Clips.asset", while
            // "Clips.asset" is not extended again.
            return (string.IsNullOrEmpty(assetFolder) || HasAssetFolderExtension(assetFolder)) ? assetFolder : assetFolder + ".asset";
        }

        [PublicAPI]
        public static string RemoveAssetFolderExtension(string assetFolder)
        {
            if (string.IsNullOrEmpty(assetFolder))
            {
                return assetFolder;
            }

            if (HasAssetFolderExtension(assetFolder))
            {
                // The trim is repeated because HasAssetFolderExtension trimmed only its own copy.
                // "Clips.asset\" gives "Clips".
                assetFolder = assetFolder.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
                var assetFolderExtensionLength = ".asset".Length;
                return assetFolder.Substring(0, assetFolder.Length - assetFolderExtensionLength);
            }

            return assetFolder;
        }

        /// <summary>
        /// Recursively updates the CreatedDate and LastUsedDate for all folders.
        /// The created and last used dates are calculated though the min or max values
        /// of their sub items.
        /// </summary>
        /// <param name="root">the root of the assets</param>
        public static void UpdateDateInfo(AssetViewModel root)
        {
            if (root is null)
            {
                return;
            }

            // The root's own dates are left untouched; only its descendants are updated.
            foreach (var child in root.Children)
            {
                UpdateDateInfoRecursive(child);
            }
        }

        private class DateUpdateValues
        {
            /// <summary>
            /// MinValue is the starting point for the maximum search, so an empty folder ends up
            /// with MinValue for both dates.
            /// </summary>
            public DateUpdateValues()
            {
                CreatedDate = DateTime.MinValue;
                LastUsedDate = DateTime.MinValue;
            }

            public DateUpdateValues(DateTime createdDate, DateTime lastUsedDate)
            {
                CreatedDate = createdDate;
                LastUsedDate = lastUsedDate;
            }

            public DateTime CreatedDate { get; set; }

            public DateTime LastUsedDate { get; set; }
        }

        private static DateUpdateValues UpdateDateInfoRecursive(AssetViewModel assetViewModel)
        {
            var values = new DateUpdateValues();
            if (assetViewModel.IsFolder)
            {
                foreach (var child in assetViewModel.Children)
                {
                    var childValues = UpdateDateInfoRecursive(child);

                    // Both dates take the latest value found among the descendants. Example:
                    // children created at 1 and 3 and used at 5 and 2 give the folder created 3
                    // and used 5.
                    if (DateTime.Compare(childValues.CreatedDate, values.CreatedDate) > 0)
                    {
                        values.CreatedDate = childValues.CreatedDate;
                    }

                    if (DateTime.Compare(childValues.LastUsedDate, values.LastUsedDate) > 0)
                    {
                        values.LastUsedDate = childValues.LastUsedDate;
                    }
                }

                assetViewModel.CreatedDate = values.CreatedDate;
                assetViewModel.LastUsedDate = values.LastUsedDate;
            }
            else
            {
                // A non-folder reports its own dates and is not modified.
                values = new DateUpdateValues(assetViewModel.CreatedDate, assetViewModel.LastUsedDate);
            }

            return values;
        }

        [PublicAPI]
        public static string GetLibraryCategoryFromDirectory(string assetDirName, string libraryRootFolder)
        {
            // Returns the first category, in list order, whose path under the root is a
            // case-insensitive prefix of the directory. Returns an empty string when none matches.
            foreach (var category in LibraryDefines.LibraryCategories)
            {
                if (assetDirName.StartsWith(Path.Combine(libraryRootFolder, category), StringComparison.OrdinalIgnoreCase))
                {
                    return category;
                }
            }

            return string.Empty;
        }

        [PublicAPI]
        public static bool HasValidLibzipExtension([CanBeNull] string filePath)
        {
            if (string.IsNullOrEmpty(filePath))
            {
                return false;
            }

            // Lowercasing means ".LIBZIP" is accepted. A path with no extension yields an empty
            // string, which returns false.
            var extFilePath = Path.GetExtension(filePath).ToLower();

            return (extFilePath?.CompareTo(".libzip") ?? -1) == 0;
        }
    }
}
