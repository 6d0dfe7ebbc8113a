using System;
using System.Windows;
using System.Windows.Media;
using InteropDependencies.Thumbnail;
using WPFCommonFiles.Analytics;
using WPFSharedFiles.Paths;
using IPropertiesPanel = WPFCommonFiles.Interfaces.IPropertiesPanel;

namespace WPFPropertiesPanel.QuickProperties
{
    /// <summary>
    /// A Quick Properties Control for an image property: the file, whether it is online, and its
    /// thumbnail, which the properties panel gate loads and the panel hands back through
    /// ThumbnailLoaded.
    /// </summary>
    /// <seealso cref="BaseMediaQuickPropertyViewModel" />
    public class QuickPropertiesVisualViewModel : BaseMediaQuickPropertyViewModel
    {
        /// <summary>
        /// The request source the properties panel passes on to the quick properties.
        /// </summary>
        public const string ThumbnailRequestSource = "QuickProperties_VisualPropertyThumbnail";

        private readonly IPropertiesPanel _propertiesGate;

        private Size _dimensions;
        private ImageSource _thumbnail;

        public QuickPropertiesVisualViewModel(
            IPropertiesPanel propertiesGate,
            int index,
            string label,
            string filePath,
            Size dimensions,
            bool online,
            IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker,
            IPathHelper pathHelper)
            : base(index, label, filePath, online, editingAnalyticsEventTrackerTracker, pathHelper)
        {
            _propertiesGate = propertiesGate ?? throw new ArgumentNullException(nameof(propertiesGate));
            _dimensions = dimensions;
        }

        /// <summary>
        /// Thumbnails are requested at this height; the width keeps the image's aspect ratio.
        /// </summary>
        public static double ThumbnailHeight => 75.3;

        /// <summary>
        /// Gets or sets the thumbnail.
        /// </summary>
        public ImageSource Thumbnail
        {
            get => _thumbnail;
            set => SetProperty(ref _thumbnail, value);
        }

        /// <summary>
        /// Takes the file of another visual view model, and its thumbnail when the file changed.
        /// </summary>
        /// <param name="vm">The view model to copy; must be a visual view model.</param>
        public override void CopyProperties(BaseQuickPropertyViewModel vm)
        {
            CopyPropertiesWithUIUpdating(() =>
            {
                var filePath = FilePath;
                CopyBaseProperties(vm);

                var visualViewModel = (QuickPropertiesVisualViewModel)vm;
                _dimensions = visualViewModel._dimensions;

                if (FilePath != filePath)
                {
                    Thumbnail = visualViewModel.Thumbnail;
                }
            });
        }

        /// <summary>
        /// Takes a loaded thumbnail of this view model's file.
        /// </summary>
        public override void ThumbnailLoaded(ThumbnailLoadedEventArgs args)
        {
            if (args.RequestSource == ThumbnailRequestSource && args.FilePath == FilePath)
            {
                Thumbnail = args.Thumbnail;
            }
        }

        /// <summary>
        /// Asks for the thumbnail of an online file while none is shown.
        /// </summary>
        public override void PerformUpdates()
        {
            if (Thumbnail == null && CurrentMediaState == QuickPropertyMediaViewStates.OnlineMedia)
            {
                var aspect = _dimensions.Height / ThumbnailHeight;
                _propertiesGate.LoadThumbnailForFile(FilePath, ThumbnailRequestSource, (int)(_dimensions.Width / aspect), (int)(_dimensions.Height / aspect));
            }
        }
    }
}
