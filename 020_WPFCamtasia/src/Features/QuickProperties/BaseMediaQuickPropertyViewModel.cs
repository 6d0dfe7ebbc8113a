/*
 * Base view model for quick-property panels that show a media file. It holds a file path and an
 * online flag and turns them into one of three view states. Changing either property also raises a
 * change notification for CurrentMediaState, so views bound to that state refresh.
 */
namespace WPFCamtasia.Features.QuickProperties
{
    public abstract class BaseMediaQuickPropertyViewModel : BaseQuickPropertyViewModel
    {
        private string _filePath;
        private bool _online;

        public BaseMediaQuickPropertyViewModel(int index, string label, string filePath, bool online) : base(index, label)
        {
            _filePath = filePath;
            _online = online;
        }

        public string FilePath
        {
            get
            {
                return _filePath;
            }
            set
            {
                if (SetProperty(ref _filePath, value))
                {
                    OnPropertyChanged("CurrentMediaState");
                }
            }
        }

        public bool Online
        {
            get
            {
                return _online;
            }
            set
            {
                if(SetProperty(ref _online, value))
                {
                    OnPropertyChanged("CurrentMediaState");
                }
            }
        }

        /// <summary>
        /// The order of checks matters: no path gives ImportMedia even when Online is true, and a
        /// path with Online false gives MissingMedia; for example, a set path with Online true
        /// gives OnlineMedia.
        /// </summary>
        public QuickPropertyMediaViewStates CurrentMediaState
        {
            get
            {
                if (string.IsNullOrEmpty(FilePath))
                {
                    return QuickPropertyMediaViewStates.ImportMedia;
                }

                if (Online)
                {
                    return QuickPropertyMediaViewStates.OnlineMedia;
                }

                return QuickPropertyMediaViewStates.MissingMedia;
            }
        }

        /// <summary>
        /// Expects a BaseMediaQuickPropertyViewModel, since any other type makes the cast throw.
        /// The values go through the setters, so each changed value also notifies
        /// CurrentMediaState.
        /// </summary>
        protected void CopyBaseProperties(BaseQuickPropertyViewModel baseViewModel)
        {
            base.CopyBaseProperties(baseViewModel);

            var other = (BaseMediaQuickPropertyViewModel)baseViewModel;
            FilePath = other.FilePath;
            Online = other.Online;
        }
    }
}
