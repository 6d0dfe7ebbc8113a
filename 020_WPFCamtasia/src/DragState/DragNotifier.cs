/*
 * Forwards drag state changes to the native editor. At construction it subscribes to every
 * dragging-changed event of the IDragState, and each handler turns a drag start or finish into the
 * matching IEditorInterop call. Callout, media, asset service, dynamic caption and team asset
 * drags all go through one shared media path. Asset, animation and effect drags each map to their
 * own start and finish calls. The handlers keep no state of their own; every call is built from
 * the event arguments alone.
 */
using System;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using WPFCommonFiles.Drags;

namespace WPFCamtasia.DragState
{
    public class DragNotifier
    {
        private readonly IEditorInterop _editorInterop;
        private readonly IDragState _dragState;

        /// <summary>
        /// Both dependencies are required, and drag changes raised before this constructor runs are
        /// not seen.
        /// </summary>
        public DragNotifier(IEditorInterop editorInterop, IDragState dragState)
        {
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
            _dragState = dragState ?? throw new ArgumentNullException(nameof(dragState));

            _dragState.IsCalloutDraggingChanged += _dragState_IsCalloutDraggingChanged;
            _dragState.IsMediaDraggingChanged += _dragState_IsMediaDraggingChanged;
            _dragState.IsAssetDraggingChanged += _dragState_IsAssetDraggingChanged;
            _dragState.IsAnimationDraggingChanged += _dragState_IsAnimationDraggingChanged;
            _dragState.IsEffectDraggingChanged += _dragState_IsEffectDraggingChanged;
            _dragState.IsAssetServiceDraggingChanged += _dragState_IsAssetServiceDraggingChanged;
            _dragState.IsDynamicCaptionDraggingChanged += _dragState_IsDynamicCaptionDraggingChanged;
            _dragState.IsTeamAssetDraggingChanged += _dragState_IsTeamAssetDraggingChanged;
        }

        private void _dragState_IsTeamAssetDraggingChanged(object sender, DragDropChangedEventArgs e)
        {
            IsMediaDraggingChanged(e);
        }

        private void _dragState_IsDynamicCaptionDraggingChanged(object sender, DragDropChangedEventArgs e)
        {
            IsMediaDraggingChanged(e);
        }

        private void _dragState_IsAssetServiceDraggingChanged(object sender, DragDropChangedEventArgs e)
        {
            IsMediaDraggingChanged(e);
        }

        /// <summary>
        /// An effect drag passes its model name and file path when it starts. When it finishes,
        /// only the dropped flag and the model name are passed.
        /// </summary>
        private void _dragState_IsEffectDraggingChanged(object sender, EffectDragDropChangedEventArgs e)
        {
            if (e.IsDragging)
            {
                _editorInterop.EffectDragStarted(e.EffectModelName, e.FileName);
            }
            else
                _editorInterop.EffectDragFinished(e.IsDropped, e.EffectModelName);
        }

        private void _dragState_IsCalloutDraggingChanged(object sender, DragDropChangedEventArgs e)
        {
            IsMediaDraggingChanged(e);
        }

        private void _dragState_IsMediaDraggingChanged(object sender, DragDropChangedEventArgs e)
        {
            IsMediaDraggingChanged(e);
        }

        /// <summary>
        /// Folder drags are ignored: arguments with IsFolder true cause no editor call. For other
        /// asset drags, the dropped and replacing-media flags are passed with the finish call.
        /// </summary>
        private void _dragState_IsAssetDraggingChanged(object sender, AssetDragDropChangedEventArgs e)
        {
            if (e.IsFolder) return;

            if (e.IsDragging)
            {
                _editorInterop.AssetDragStarted();
            }
            else
                _editorInterop.AssetDragFinished(e.IsDropped, e.IsReplacingMedia);
        }

        private void _dragState_IsAnimationDraggingChanged(object sender, DragDropChangedEventArgs e)
        {
            if (e.IsDragging)
            {
                _editorInterop.AnimationDragStarted();
            }
            else
                _editorInterop.AnimationDragFinished(e.IsDropped);
        }

        /// <summary>
        /// Shared by five drag kinds. IsDragging true starts a media drag; false ends it, passing
        /// whether the item was dropped and whether it replaces existing media.
        /// </summary>
        private void IsMediaDraggingChanged(DragDropChangedEventArgs e)
        {
            if (e.IsDragging)
            {
                _editorInterop.MediaDragStarted();
            }
            else
                _editorInterop.MediaDragFinished(e.IsDropped, e.IsReplacingMedia);
        }
    }
}
