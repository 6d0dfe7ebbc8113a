/*
 * Shared drag-and-drop state, with one group of members per drag kind: callout, media, asset,
 * animation, asset service, effect, dynamic caption and team asset. Each group has a settable
 * dragging flag. Most groups also pair that flag with a change event and a dropped flag. Some
 * groups carry extra settable data, such as the canned animation type or the effect's model name,
 * category and file path.
 */
using System;
using InteropDependencies.Animations;

// ReSharper disable CheckNamespace

namespace WPFCommonFiles.Drags
{
    public interface IDragState
    {
        bool IsCalloutDragging { get; set; }
        event EventHandler<DragDropChangedEventArgs> IsCalloutDraggingChanged;
        bool CalloutDropped { get; set; }

        bool IsMediaDragging { get; set; }
        event EventHandler<DragDropChangedEventArgs> IsMediaDraggingChanged;
        bool MediaDropped { get; set; }

        bool IsAssetDragging { get; set; }
        /// <summary>
        /// These two flags have no change event of their own declared here, so listeners cannot
        /// subscribe to them directly.
        /// </summary>
        bool IsAssetGroupDragging { get; set; }
        bool IsAssetFolderDragging { get; set; }
        event EventHandler<AssetDragDropChangedEventArgs> IsAssetDraggingChanged;
        bool AssetDropped { get; set; }

        bool IsExplorerDragOverWindow { get; set; }
        event EventHandler IsExplorerDragOverWindowChanged;

        /// <summary>
        /// This flag has neither a change event nor a dropped flag here.
        /// </summary>
        bool IsTransitionDragging { get; set; }

        bool IsAnimationDragging { get; set; }
        event EventHandler<DragDropChangedEventArgs> IsAnimationDraggingChanged;
        bool AnimationDropped { get; set; }
        CannedAnimationType DragCannedAnimationType { get; set; }

        bool IsAssetServiceDragging { get; set; }
        event EventHandler<DragDropChangedEventArgs> IsAssetServiceDraggingChanged;
        bool AssetServiceAssetDropped { get; set; }

        bool IsEffectDragging { get; set; }
        event EventHandler<EffectDragDropChangedEventArgs> IsEffectDraggingChanged;
        bool EffectDropped { get; set; }
        string DragEffectModelName { get; set; }
        string DragEffectCategoryName { get; set; }

        bool IsDraggingMultipleContent { get; set; }
        event EventHandler IsDraggingMultipleContentChanged;

        bool IsReplacingMedia { get; set; }
        event EventHandler IsReplacingMediaChanged;

        string DragEffectFilePath { get; set; }

        bool IsDynamicCaptionDragging { get; set; }
        event EventHandler<DragDropChangedEventArgs> IsDynamicCaptionDraggingChanged;
        bool IsDynamicCaptionDropped { get; set; }

        /// <summary>
        /// This is the only get-only flag in the interface, so callers can read it but never set
        /// it.
        /// </summary>
        bool IsMediaDragDrop { get; }

        bool IsTeamAssetDragging { get; set; }
        event EventHandler<DragDropChangedEventArgs> IsTeamAssetDraggingChanged;
        bool TeamAssetDropped { get; set; }
    }
}
