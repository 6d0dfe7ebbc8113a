using System;
using CannedAnimationType = InteropDependencies.Animations.CannedAnimationType;
using EffectType = InteropDependencies.Effects.EffectType;

namespace WPFCommonFiles.Interfaces {
	/// <summary>Represents the current drag/drop state</summary>
	public interface IDragState {
		/// <summary>Whether we are dragging a CALLOUT item</summary>
		bool IsCalloutDragging { get; }

		/// <summary>Raised when the value of IsCalloutDragging changes</summary>
		event EventHandler IsCalloutDraggingChanged;

		/// <summary>Whether a callout has been dropped (but not yet added to the project)</summary>
		bool CalloutDropped { get; }

		/// <summary>Whether we are dragging a MEDIA item</summary>
		bool IsMediaDragging { get; }

		/// <summary>Raised when the value of IsMediaDragging changes</summary>
		event EventHandler IsMediaDraggingChanged;

		/// <summary>Whether a media item has been dropped (but not yet added to the project)</summary>
		bool MediaDropped { get; }

		/// <summary>Whether we are dragging an ASSET item</summary>
		bool IsAssetDragging { get; }

		/// <summary>Whether we are dragging an ASSET folder</summary>
		bool IsAssetFolderDragging { get; }

		/// <summary>Raised when the value of IsAssetDragging changes</summary>
		event EventHandler IsAssetDraggingChanged;

		/// <summary>Whether an asset has been dropped (but not yet added to the project)</summary>
		bool AssetDropped { get; }


		/// <summary>Whether we are dragging over the window with a non-camtasia item.</summary>
		bool IsExplorerDragOverWindow { get; set; }

		/// <summary>Raised when the value of IsExplorerDragOverWindow changes</summary>
		event EventHandler IsExplorerDragOverWindowChanged;


		/// <summary>Whether we are dragging a TRANSITION item</summary>
		bool IsTransitionDragging { get; }


		/// <summary>Whether we are dragging an ANIMATION item</summary>
		bool IsAnimationDragging { get; }


		/// <summary>Raised when the value of IsAnimationDragging changes</summary>
		event EventHandler IsAnimationDraggingChanged;

		/// <summary>Whether an animation has been dropped (but not yet added to the property pane)</summary>
		bool AnimationDropped { get; }

		/// <summary>Type of animation that is being dragged</summary>
		CannedAnimationType DragCannedAnimationType { get; }


		/// <summary>Whether we are dragging an EFFECT item</summary>
		bool IsEffectDragging { get; }

		/// <summary> Raised when the value of IsEffectDragging changes </summary>
		event EventHandler IsEffectDraggingChanged;

		/// <summary>Whether an effect has been dropped (but not yet added to the effects chain)</summary>
		bool EffectDropped { get; }
		
		/// <summary>Type of effect that is being dragging</summary>

		EffectType DragEffectType { get; }

		/// <summary>Whether media with an active MSIA is being dragged onto the timeline</summary>
		bool IsDraggingMultipleContent { get; }

		/// <summary>Raised when the value of IsDraggingMultipleContent changes</summary>
		event EventHandler IsDraggingMultipleContentChanged;	

		/// <summary>Whether to allow dragged and dropped media to replace active MSIA</summary>
		bool AllowReplacingMedia { get; set; }

		/// <summary>Raised when the value of AllowReplacingMedia changes</summary>
		event EventHandler AllowReplacingMediaChanged;
	}
}
