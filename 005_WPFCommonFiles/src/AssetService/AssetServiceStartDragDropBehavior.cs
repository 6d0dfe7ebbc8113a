/*
 * Starts a drag for an asset-service asset. MouseDragDrop packs the bound AssetViewModel's
 * placeholder and download details into serialized drag data, runs the drag, and records in
 * DragState whether a drop happened. Both the asset and the importer whose helpers shape the
 * placeholder values are supplied through dependency properties.
 */
using InteropDependencies.AssetService;
using InteropDependencies.Media;
using System.Linq;
using System.Windows;
using WPFCommonFiles.AssetService.Data;
using WPFCommonFiles.Drags;

namespace WPFCommonFiles.AssetService
{
    public class AssetServiceStartDragDropBehavior : StartDragDropBehavior
    {
        /// <summary>
        /// Registered under the name AssetVM to match the CLR wrapper property below, which XAML
        /// bindings rely on.
        /// </summary>
        public static readonly DependencyProperty AssetViewModelProperty =
            DependencyProperty.Register(NeverTranslateNS.NeverTranslateClass.NeverTranslate("AssetVM"), typeof(AssetViewModel), typeof(AssetServiceStartDragDropBehavior), new PropertyMetadata(null));

        /// <summary>
        /// Both AssetVM and AssetServiceImporter must be set before a drag, since each is
        /// dereferenced while building the drag data.
        /// </summary>
        protected override void MouseDragDrop()
        {
            // IsAssetServiceDragging stays true around the StartDragDrop call; the dropped flag is
            // reset first so a previous drag's result is not read during this one.
            DragState.IsAssetServiceDragging = true;
            DragState.AssetServiceAssetDropped = false;

            var downloadFileInfo = AssetServiceDownloadController.GetDownloadFileInfoForAsset(AssetVM);
            // The first link's URL, or an empty string when Links is null or empty, its first
            // entry is null, or that entry's Url is null.
            string downloadUrl = downloadFileInfo.Links?.FirstOrDefault()?.Url ?? string.Empty;

            // Name, duration and download name come from the same importer helpers that
            // AddAssetPlaceholder(AssetViewModel) and ImportAssetAsync use, so a dragged asset
            // gets the same values as one imported directly.
            var dragData = new DragDataInfo
            {
                DragSource = DragSource.AssetService,
                AssetServiceDragData = new AssetServiceDragData
                {
                    MetaDataIdentifier = AssetVM.Id,
                    PlaceholderDuration = AssetServiceImporter.GetPlaceholderDuration(AssetVM),
                    PlaceholderName = AssetServiceImporter.GetPlaceholderName(AssetVM),
                    DownloadUrl = downloadUrl,
                    AssetCategoryID = AssetVM.Category,
                    DownloadName = AssetServiceImporter.GetTrimmedAssetName(AssetVM),
                    IsPaidAsset = AssetVM.IsPaidAsset,
                    Dimensions = new System.Windows.Size(downloadFileInfo.WidthInPixels, downloadFileInfo.HeightInPixels)
                }
            };

            // The drag carries this serialized string, not the DragDataInfo object itself.
            var fileDataString = DragDataSerializer.Serialize(dragData);

            var result = StartDragDrop(fileDataString, 1);

            // Any effect other than None counts as a drop.
            DragState.AssetServiceAssetDropped = result != DragDropEffects.None;
            DragState.IsAssetServiceDragging = false;
        }

        public AssetViewModel AssetVM
        {
            get => (AssetViewModel)GetValue(AssetViewModelProperty);
            set => SetValue(AssetViewModelProperty, value);
        }

        public static readonly DependencyProperty AssetServiceImporterProperty =
            DependencyProperty.Register(NeverTranslateNS.NeverTranslateClass.NeverTranslate("AssetServiceImporter"), typeof(IAssetServiceImporter), typeof(AssetServiceStartDragDropBehavior), new PropertyMetadata(null));

        public IAssetServiceImporter AssetServiceImporter
        {
            get => (IAssetServiceImporter)GetValue(AssetServiceImporterProperty);
            set => SetValue(AssetServiceImporterProperty, value);
        }
    }
}
