using System;
using System.Collections.Generic;
using InteropDependencies.Animations;
using InteropDependencies.AssetLibrary;

namespace InteropDependencies.Media
{
    /// <summary>
    /// What is being dragged onto the timeline or the canvas. It travels as JSON in the drag data, so
    /// the drop target (managed or native) can read it; <see cref="DragSource"/> says which of the
    /// other members are filled in.
    /// </summary>
    public class DragDataInfo
    {
        public DragSource DragSource { get; set; }

        /// <summary>
        /// Media bin items: file path and media type name of each dragged item.
        /// </summary>
        public List<(string MediaPath, string MediaType)> MediaPathAndType { get; set; } = new List<(string MediaPath, string MediaType)>();

        /// <summary>
        /// Library assets: file path and asset type of each dragged item.
        /// </summary>
        public List<(string, AssetType)> AssetPathAndType { get; set; } = new List<(string, AssetType)>();

        /// <summary>
        /// A callout, an effect or a dynamic caption style file.
        /// </summary>
        public string FilePath { get; set; }

        public string CalloutType { get; set; }

        public Guid ThemeId { get; set; }

        public string EffectModelName { get; set; }

        public string EffectCategoryName { get; set; }

        public string TransitionInternalName { get; set; }

        public CannedAnimationType CannedAnimationType { get; set; }

        public AssetServiceDragData AssetServiceDragData { get; set; }

        public TeamAssetDragData TeamAssetDragData { get; set; }

        public DynamicCaptionDragData DynamicCaptionDragData { get; set; }
    }
}
