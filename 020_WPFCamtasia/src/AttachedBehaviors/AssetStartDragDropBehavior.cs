using InteropDependencies.AssetLibrary;
using InteropDependencies.Media;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using WPFCommonFiles;
using WPFCommonFiles.Drags;
using WPFCommonFiles.Library;
using WPFCommonFiles.ViewModel;

namespace WPFCamtasia.AttachedBehaviors
{
    /// <summary>
    /// Adds drag drop logic to the associated DXTCanvasControl
    /// </summary>
    internal class AssetStartDragDropBehavior : StartDragDropBehavior
    {
        /// <summary>
        /// Gets the asset item view model
        /// </summary>
        /// <returns>the asset item view model associated with the menu item or null</returns>
        protected virtual AssetViewModel AssetVM => AssociatedObject.DataContext as AssetViewModel;

        /// <summary>
        /// Builds a DragData list and starts the drag and drop operation
        /// </summary>
        protected override void MouseDragDrop()
        {
            //If there is no AssetVM return.
            if (AssetVM is null || AssetVM.InTeamLibrary || AssetVM.IsRenamingInSearchView || AssetVM.IsRenamingInTreeView)
            {
                return;
            }

            var assetPathsAndTypes = new List<(string, AssetType)>();

            // The paths come from the whole selection, not just this item, but each one is tagged
            // with this item's AssetType, so mixed selections all share one type.
            List<string> selectedAssetPaths = AssetVM.SelectionState.GetSelectedItemFilePathsForDragAndDrop();
            foreach (var selectedPath in selectedAssetPaths)
            {
                assetPathsAndTypes.Add((selectedPath, AssetVM.AssetType));
            }

            //If no item is selected, don't continue.
            if (!selectedAssetPaths.Any())
            {
                return;
            }

            // A single .assetproj path (case-insensitive) marks the drag as an asset drag;
            // otherwise the selection is treated as folders and always counts as multiple content.
            if (selectedAssetPaths.Any(p => p.Contains(".assetproj", StringComparison.CurrentCultureIgnoreCase)))
            {
                DragState.IsAssetDragging = true;
                // Only Screencast and Image assets are dragged as a group.
                DragState.IsAssetGroupDragging = AssetVM.AssetType is AssetType.Screencast or AssetType.Image;
                DragState.IsDraggingMultipleContent = selectedAssetPaths.Count > 1;
            }
            else
            {
                DragState.IsAssetFolderDragging = true;
                DragState.IsAssetGroupDragging = false;
                DragState.IsDraggingMultipleContent = true;
            }
            DragState.AssetDropped = false;

            var dragData = new DragDataInfo { DragSource = DragSource.AssetLibrary };
            dragData.AssetPathAndType.AddRange(assetPathsAndTypes);
            var dragDataSerialized = DragDataSerializer.Serialize(dragData);

            // The item count passed equals the number of selected paths, e.g. three selected files
            // give 3.
            var dragDropEffects = StartDragDrop(dragDataSerialized, dragData.AssetPathAndType.Count);

            // Every flag set above is cleared once the blocking drag returns, whichever branch set
            // it.
            DragState.AssetDropped = dragDropEffects != DragDropEffects.None;
            DragState.IsAssetDragging = false;
            DragState.IsAssetGroupDragging = false;
            DragState.IsAssetFolderDragging = false;
            DragState.IsDraggingMultipleContent = false;
        }
    }
}
