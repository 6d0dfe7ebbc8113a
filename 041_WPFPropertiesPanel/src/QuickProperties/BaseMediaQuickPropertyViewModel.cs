using InteropDependencies.Thumbnail;
using System.IO;
using WPFCommonFiles.Analytics;
using WPFCommonViewModel.ViewModel;
using WPFSharedFiles.Paths;
namespace WPFPropertiesPanel.QuickProperties
{
    /// <summary>
    /// A View Model for a Base Media
    /// You can specify the:
    /// Index - where to come back to the media picker and select from
    /// Label - the label like "background image:"
    /// FilePath - the path of the media in Resource.xml
    /// Online - whether this media is online or not
    /// </summary>
    /// <seealso cref="WPFPropertiesPanel.QuickProperties.BaseQuickPropertyViewModel" />
    public abstract class BaseMediaQuickPropertyViewModel : BaseQuickPropertyViewModel
    {
        private string _filePath;
        private bool _online;

        /// <summary>
        /// Initializes a new instance of the <see cref="BaseMediaQuickPropertyViewModel"/> class.
        /// </summary>
        /// <param name="index">The index of the QuickProperty View Model in the QuickProperties View Model.</param>
        /// <param name="label">The label of this View Model.</param>
        /// <param name="filePath">The file path of this media, e.g. "Graphics/Background.jpg".</param>
        /// <param name="online">If this media is online or not.</param>
        /// <param name="editingAnalyticsEventTrackerTracker">An event tracker for tracking edits.</param>
        /// <exception cref="System.ArgumentNullException">editingAnalyticsEventTrackerTracker</exception>
        /// <exception cref="System.ArgumentNullException">pathHelper</exception>
        protected BaseMediaQuickPropertyViewModel(
            int index,
            string label,
            string filePath,
            bool online,
            IEditingAnalyticsEventTracker editingAnalyticsEventTrackerTracker,
            IPathHelper pathHelper)
            : base(index, label, editingAnalyticsEventTrackerTracker, pathHelper)
        {
            _filePath = filePath;
            _online = online;
        }

        /// <summary>
        /// Gets the file path, e.g. "Graphics/Logo.jpg".
        /// </summary>
        public string FilePath
        {
            get { return _filePath; }
            set
            {
                // CurrentMediaState and FileNameWithExtension are derived from FilePath, so the UI
                // is told that they changed only when the path really changes.
                if (SetProperty(ref _filePath, value))
                {
                    OnPropertyChanged(nameof(CurrentMediaState));
                    OnPropertyChanged(nameof(FileNameWithExtension));
                }
            }
        }

        /// <summary>
        /// Gets only the name part with the extension, namely we remove the
        /// path from the part, e.g. "Logo.jpg".
        /// </summary>
        public string FileNameWithExtension => Path.GetFileName(FilePath);

        /// <summary>
        /// Gets whether this is online media or not.
        /// </summary>
        public bool Online
        {
            get { return _online; }
            set
            {
                // Online affects only CurrentMediaState, so only that property is re-raised.
                if (SetProperty(ref _online, value))
                {
                    OnPropertyChanged(nameof(CurrentMediaState));
                }
            }
        }

        /// <summary>
        /// Gets a value that indicates what state this display should currently be.
        /// </summary>
        public QuickPropertyMediaViewStates CurrentMediaState
        {
            get
            {
                // An empty or null path means there is nothing to show, so the user is asked to
                // import media. A path that is present but not online is shown as missing media.
                if (!string.IsNullOrEmpty(FilePath))
                {
                    if (Online)
                    {
                        return QuickPropertyMediaViewStates.OnlineMedia;
                    }
                    else
                    {
                        return QuickPropertyMediaViewStates.MissingMedia;
                    }
                }
                else
                {
                    return QuickPropertyMediaViewStates.ImportMedia;
                }
            }
        }

        /// <summary>
        /// Change the properties of Quick Properties.
        /// </summary>
        /// <param name="baseViewModel">The base VM.</param>
        protected void CopyBaseProperties(BaseQuickPropertyViewModel baseViewModel)
        {
            base.CopyBaseProperties(baseViewModel);
            // The cast throws if the source is not a media view model, so callers must pass the
            // same kind of view model.
            var mediaBaseViewModel = (BaseMediaQuickPropertyViewModel)baseViewModel;

            // These go through the public setters so that the derived state notifications are
            // raised as well.
            FilePath = mediaBaseViewModel.FilePath;
            Online = mediaBaseViewModel.Online;
        }
    }
}
