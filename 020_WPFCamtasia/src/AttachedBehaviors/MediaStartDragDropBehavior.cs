/*
 * Starts a drag from the media bin that carries every selected media file. When the base drag
 * behavior calls MouseDragDrop, the path and type of each selected file are collected into a
 * DragDataInfo, serialized and handed to StartDragDrop. Shared DragState flags mark a media drag
 * as in progress meanwhile. Once StartDragDrop returns, MediaDropped records whether a drop effect
 * was applied, and the in-progress flags are cleared.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using InteropDependencies.Media;
using WPFCommonFiles.Drags;
using WPFCommonFiles.ViewModel;

namespace WPFCamtasia.AttachedBehaviors
{
    class MediaStartDragDropBehavior : StartDragDropBehavior
    {
        protected virtual MediaSourceViewModel MediaVM
        {
            get
            {
                return AssociatedObject.DataContext as MediaSourceViewModel;
            }
        }

        protected override void MouseDragDrop()
        {
            // No drag starts without a MediaSourceViewModel as the DataContext, or while it
            // reports IsTransfer.
            if (MediaVM == null || MediaVM.IsTransfer)
            {
                return;
            }

            var singleDragDataItem = new List<(string MediaPath, string MediaType)>();
            List<string> filePaths = MediaVM.SelectionState.GetSelectedItemFilePathsForDragAndDrop();
            var selectedItems = MediaVM.SelectionState.SelectedItemsAsBinViewModels.OfType<MediaSourceViewModel>().ToList();
            // First throws if a path has no selected item with the same ItemPath, so the path list
            // and the selected items must agree.
            foreach (var filePath in filePaths)
            {
                // Each path gets the type of the selected item it belongs to.
                singleDragDataItem.Add((filePath, selectedItems.First(item => item.ItemPath == filePath).ItemType.ToString()));
            }

            DragState.IsMediaDragging = true;
            // True only when more than one file is dragged.
            DragState.IsDraggingMultipleContent = filePaths.Count > 1;
            DragState.MediaDropped = false;

            var dragData = new DragDataInfo
            {
                DragSource = DragSource.MediaBin,
            };
            dragData.MediaPathAndType.AddRange(singleDragDataItem);

            var serializedData = DragDataSerializer.Serialize(dragData);

            var result = StartDragDrop(serializedData, dragData.MediaPathAndType.Count);
            // Any effect other than None, such as Copy or Move, counts as a drop.
            DragState.MediaDropped = result != DragDropEffects.None;

            DragState.IsMediaDragging = false;
            DragState.IsDraggingMultipleContent = false;
        }
    }
}
