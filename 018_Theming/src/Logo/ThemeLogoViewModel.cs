/*
 * Shows and edits one named logo resource of a theme. A file picked in an open-file dialog, or a
 * path passed to ReplaceFileCommand, is validated and copied by the logo importer, then added to
 * or updated in the theme under the fixed resource name. The image is never loaded here directly:
 * each load is requested from the properties panel, and the ThumbnailLoaded handler takes only
 * results tagged with this instance's request-source string. HasLogo is recomputed from the
 * current resource and the file system on every read. Any code that changes _themeResource must
 * therefore raise its change notification, as RemoveLogo does directly and the Logo setter does
 * when a thumbnail arrives.
 */
using Newtonsoft.Json;
using SharedManagedTypes.SupportedFileExtensions;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using SystemInterface.IO;
using Theming.Model;
using WPFCommonFiles.Interfaces;
using WPFCommonFiles.Wrappers;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace Theming.Logo
{
    public class ThemeLogoViewModel : ViewModelBase
    {
        private readonly IOpenFileDialogWrapper _openFileDialogWrapper;
        private readonly ILogoImporter _logoImporter;
        private readonly IDirectory _directory;
        private readonly IFile _file;
        private readonly ISupportedFileExtensionFilterBuilder _supportedFileExtensionFilterBuilder;
        private readonly IPropertiesPanel _propertiesPanel;

        private readonly string _logoResourceName;
        private IThemeResource<MediaSource> _themeResource;
        private readonly ITheme _theme;
        /// <summary>
        /// Unique to each instance because a GUID in "N" format is appended. Thumbnails requested
        /// by other view models on the same properties panel therefore fail the handler's check and
        /// are ignored.
        /// </summary>
        private readonly string _thumbnailRequestSource = "logoThumbnailRequestSource" + System.Guid.NewGuid().ToString("N");
        /// <summary>
        /// The only extension kept out of the dialog filter; it reaches the filter builder through
        /// UnsupportedLogoExtensions.
        /// </summary>
        private const string _unsupportedLogoExtension = "*.gif";

        const string _logoChangedEvent = "ThemeLogoChanged";
        /// <summary>
        /// Used as both width and height for every thumbnail request this view model makes.
        /// </summary>
        private const int _thumbnailLength = 160;
        private string _label = string.Empty;
        private ImageSource _logo;

        public ThemeLogoViewModel(string logoResourceName, ITheme theme, IThemeResource<MediaSource> themeResource, IOpenFileDialogWrapper openFileDialogWrapper, ILogoImporter logoImporter, IDirectory directory, IFile file, ISupportedFileExtensionFilterBuilder supportedFileExtensionFilterBuilder, IPropertiesPanel propertiesPanel)
        {
            // An empty name is rejected because it is the key for every AddResource and
            // UpdateResource call. themeResource may be null, which means the theme has no logo
            // yet.
            if (string.IsNullOrEmpty(logoResourceName))
            {
                throw new System.ArgumentException();
            }

            _logoResourceName = logoResourceName;
            _theme = theme ?? throw new System.ArgumentNullException(nameof(theme));
            _themeResource = themeResource;
            _openFileDialogWrapper = openFileDialogWrapper ?? throw new System.ArgumentNullException(nameof(openFileDialogWrapper));
            _logoImporter = logoImporter ?? throw new System.ArgumentNullException(nameof(logoImporter));
            _directory = directory ?? throw new System.ArgumentNullException(nameof(directory));
            _file = file ?? throw new System.ArgumentNullException(nameof(file));
            _supportedFileExtensionFilterBuilder = supportedFileExtensionFilterBuilder ?? throw new System.ArgumentNullException(nameof(supportedFileExtensionFilterBuilder));
            _propertiesPanel = propertiesPanel ?? throw new System.ArgumentNullException(nameof(propertiesPanel));

            // Subscribed before any thumbnail is requested, so the handler is in place for the
            // first load just below.
            _propertiesPanel.ThumbnailLoaded += _propertiesPanel_ThumbnailLoaded;

            UnsupportedLogoExtensions = new List<string>() { _unsupportedLogoExtension };
            RemoveLogoCommand = new RelayCommand(RemoveLogo);
            BrowseFileCommand = new RelayCommand(BrowseFile);
            ReplaceFileCommand = new RelayCommand<string>(UpdateThemeLogo);

            // Only a resource whose path is non-empty and names an existing file triggers a load;
            // otherwise Logo stays null.
            if (HasLogo)
            {
                _propertiesPanel.LoadThumbnailForFile(_themeResource.Value.SourcePath, _thumbnailRequestSource, 
                    _thumbnailLength, _thumbnailLength);
            }
        }

        private void _propertiesPanel_ThumbnailLoaded(object sender, WPFCommonFiles.ThumbnailLoadedEventArgs e)
        {
            // Drops thumbnails requested by anyone else; without this check, each logo view on the
            // shared panel would show whatever image loaded last.
            if (e.RequestSource == _thumbnailRequestSource)
            {
                Logo = e.Thumbnail;
            }
        }

        public string Label
        {
            get
            {
                return _label;
            }
            set
            {
                SetProperty(ref _label, value);
            }
        }
        
        public ImageSource Logo
        {
            get
            {
                return _logo;
            }
            set
            {
                // HasLogo has no backing field, so a new thumbnail is where bindings are told to
                // re-read it after UpdateThemeLogo has swapped the resource.
                if (SetProperty(ref _logo, value))
                {
                    OnPropertyChanged(nameof(HasLogo));
                }
            }
        }

        /// <summary>
        /// Checks the disk on each read, so a logo whose file was deleted reads as absent even
        /// though the resource still exists in the theme.
        /// </summary>
        public bool HasLogo => !string.IsNullOrEmpty(_themeResource?.Value?.SourcePath) && _file.Exists(_themeResource.Value.SourcePath);
        public ICommand BrowseFileCommand { get; }
        public ICommand RemoveLogoCommand { get; }
        public ICommand ReplaceFileCommand { get; }

        private void BrowseFile()
        {
            // The wrapper is reused across calls: it is created and configured here, then reset
            // after the dialog closes.
            _openFileDialogWrapper.CreateFileDialog();
            _openFileDialogWrapper.Multiselect = false;
            _openFileDialogWrapper.FilterIndex = 0;
            _openFileDialogWrapper.Filter = _supportedFileExtensionFilterBuilder.BuildImageFilterExtensions(UnsupportedLogoExtensions);
            // A cancelled dialog skips the import but still reaches the reset below.
            if (_openFileDialogWrapper.ShowDialog())
            {
                UpdateThemeLogo(_openFileDialogWrapper.FileName);
            }
            _openFileDialogWrapper.ResetFileDialog();
        }

        /// <summary>
        /// Async void because it runs from a command; a failed copy leaves the theme unchanged.
        /// </summary>
        private async void UpdateThemeLogo(string filePath)
        {
            // A file that ValidateLogoFile rejects returns silently, with no resource change and
            // no thumbnail request.
            if (!_logoImporter.ValidateLogoFile(filePath))
            {
                return;
            }
            string logoPath;
            try
            {
                logoPath = await _logoImporter.CopyLogoToThemingDirectory(filePath);
            }
            catch (LogoFailedToBeAddedException)
            {
                return;
            }

            // Null means no resource exists, because none was ever created or RemoveLogo cleared
            // it, so one is added. Otherwise the resource under _logoResourceName is replaced.
            // Either way the returned resource is kept so RemoveLogo can remove it later.
            if (_themeResource == null)
            {
                _themeResource = _theme.AddResource(new MediaSource(logoPath), _logoResourceName);
            }
            else
            {
                _themeResource = _theme.UpdateResource(new MediaSource(logoPath), _logoResourceName);
            }

            // The image shown comes from the copied file, not from the path the user picked. Logo
            // and HasLogo refresh only when the panel reports this thumbnail back.
            _propertiesPanel.LoadThumbnailForFile(logoPath, _thumbnailRequestSource,
                _thumbnailLength, _thumbnailLength);
        }

        private void RemoveLogo()
        {
            // Logo keeps its last image; only HasLogo is re-raised, and it now reads false because
            // the resource is null.
            _theme.RemoveResource(_themeResource);
            _themeResource = null;
            OnPropertyChanged(nameof(HasLogo));
        }

        public IEnumerable<string> UnsupportedLogoExtensions { get; }
    }
}
