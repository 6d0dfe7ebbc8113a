/*
 * Backs the logo editor for one named resource of a theme. It shows the current logo as a
 * thumbnail and lets the user browse for, replace or remove it. A replacement is validated, copied
 * by the importer, added to or updated in the theme, and then a thumbnail is requested from the
 * properties panel. The thumbnail arrives later through the panel's ThumbnailLoaded event, is
 * matched by a per-instance request key, and is stored in Logo. HasLogo depends on the resource's
 * source path and whether that file exists, not on whether a thumbnail has arrived.
 */
#nullable enable
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Thumbnail;
using SharedManagedTypes;
using SharedManagedTypes.IOHelpers;
using SharedManagedTypes.SupportedFileExtensions;
using SystemInterface.IO;
using Theming.Logo;
using Theming.Model;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFSharedFiles.Dialogs;
using IPropertiesPanel = WPFCommonFiles.Interfaces.IPropertiesPanel;

namespace Theming.Logo
{
    public class ThemeLogoViewModel : ViewModelBase
    {
        /// <summary>
        /// The "N" format gives 32 hex digits without hyphens. Each instance therefore gets a
        /// distinct key, and thumbnails requested by other users of the same panel are ignored in
        /// the handler.
        /// </summary>
        private readonly string _thumbnailRequestSource = "logoThumbnailRequestSource" + System.Guid.NewGuid().ToString("N");
        /// <summary>
        /// Used as both the width and the height of every thumbnail request.
        /// </summary>
        private const int _thumbnailLength = 160;
        private readonly IOpenFileDialogWrapper _openFileDialogWrapper;
        private readonly ILogoImporter _logoImporter;
        private readonly IFile _file;
        private readonly ISupportedFileExtensionFilterBuilder _supportedFileExtensionFilterBuilder;
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly ITheme _theme;
        private readonly string _logoResourceName;
        /// <summary>
        /// Null while the theme has no resource for this logo. UpdateThemeLogo uses this to choose
        /// between adding and updating the resource.
        /// </summary>
        private IThemeResource<MediaSource>? _themeResource;
        private ImageSource? _logo;

        public ISupportedFileExtensionChecker SupportedFileExtensionChecker { get; }

        public ThemeLogoViewModel(
            string logoResourceName,
            ITheme theme,
            IThemeResource<MediaSource>? themeResource,
            IOpenFileDialogWrapper openFileDialogWrapper,
            ILogoImporter logoImporter,
            IFile file,
            ISupportedFileExtensionChecker supportedFileExtensionChecker,
            ISupportedFileExtensionFilterBuilder supportedFileExtensionFilterBuilder,
            IPropertiesPanel propertiesPanel)
        {
            // Both null and empty names are rejected.
            if (string.IsNullOrEmpty(logoResourceName))
            {
                throw new System.ArgumentException(NeverTranslateNS.NeverTranslateClass.NeverTranslate("logoResourceName cannot be null."));
            }

            _logoResourceName = logoResourceName;
            _theme = theme ?? throw new System.ArgumentNullException(nameof(theme));
            _themeResource = themeResource;
            _openFileDialogWrapper = openFileDialogWrapper ?? throw new System.ArgumentNullException(nameof(openFileDialogWrapper));
            _logoImporter = logoImporter ?? throw new System.ArgumentNullException(nameof(logoImporter));
            _file = file ?? throw new System.ArgumentNullException(nameof(file));
            SupportedFileExtensionChecker = supportedFileExtensionChecker ?? throw new System.ArgumentNullException(nameof(supportedFileExtensionChecker));
            _supportedFileExtensionFilterBuilder = supportedFileExtensionFilterBuilder ?? throw new System.ArgumentNullException(nameof(supportedFileExtensionFilterBuilder));
            _propertiesPanel = propertiesPanel ?? throw new System.ArgumentNullException(nameof(propertiesPanel));
            // Subscribed before the initial thumbnail request below, so a thumbnail delivered
            // during that call is still caught.
            _propertiesPanel.ThumbnailLoaded += _propertiesPanel_ThumbnailLoaded;

            // A one-element list that BrowseFile passes to the filter builder when it builds the
            // dialog's image filter.
            UnsupportedLogoExtensions = [NeverTranslateNS.NeverTranslateClass.NeverTranslate("*.gif")];
            RemoveLogoCommand = new RelayCommand(RemoveLogo);
            BrowseFileCommand = new RelayCommand(BrowseFile);
            // Takes a file path directly, skipping the dialog. Validation and copying still run.
            ReplaceFileCommand = new RelayCommand<string>(UpdateThemeLogo);

            // HasLogo also checks that the file exists, so a resource pointing to a missing file
            // gets no thumbnail. The null-forgiving operator relies on HasLogo having already
            // confirmed that _themeResource is not null.
            if (HasLogo)
            {
                _propertiesPanel.LoadThumbnailForFile(_themeResource!.Value.SourcePath, _thumbnailRequestSource, _thumbnailLength, _thumbnailLength);
            }
        }

        private void _propertiesPanel_ThumbnailLoaded(object sender, ThumbnailLoadedEventArgs e)
        {
            // Replies to other request keys are dropped, so Logo only ever holds this instance's
            // thumbnail.
            if (e.RequestSource == _thumbnailRequestSource)
            {
                Logo = e.Thumbnail;
            }
        }

        private string _label = string.Empty;
        public string Label
        {
            get => _label;
            set => SetProperty(ref _label, value);
        }

        public ImageSource? Logo
        {
            get => _logo;
            set
            {
                // HasLogo is re-announced only when the thumbnail actually changes. Bindings then
                // re-read it after a new logo's thumbnail arrives.
                if (SetProperty(ref _logo, value))
                {
                    OnPropertyChanged(nameof(HasLogo));
                }
            }
        }

        /// <summary>
        /// Example: a resource with SourcePath "" or null gives false without touching the file
        /// system. A non-empty path gives true only if that file currently exists.
        /// </summary>
        public bool HasLogo => !string.IsNullOrEmpty(_themeResource?.Value?.SourcePath) && _file.Exists(_themeResource.Value.SourcePath);
        public ICommand BrowseFileCommand { get; }
        public ICommand RemoveLogoCommand { get; }
        public ICommand ReplaceFileCommand { get; }

        private void BrowseFile()
        {
            // A new dialog is set up for every browse. It is reset afterwards whether or not the
            // user confirmed a file.
            _openFileDialogWrapper.CreateFileDialog();
            _openFileDialogWrapper.Multiselect = false;
            _openFileDialogWrapper.FilterIndex = 0;
            _openFileDialogWrapper.Filter = _supportedFileExtensionFilterBuilder.BuildImageFilterExtensions(UnsupportedLogoExtensions);

            if (_openFileDialogWrapper.ShowDialog())
            {
                UpdateThemeLogo(_openFileDialogWrapper.FileName);
            }

            _openFileDialogWrapper.ResetFileDialog();
        }

        /// <summary>
        /// Runs as a fire-and-forget handler from both commands. A rejected file or a failed copy
        /// returns early and leaves the resource and the thumbnail unchanged.
        /// </summary>
        private async void UpdateThemeLogo(string filePath)
        {
            if (!_logoImporter.ValidateLogoFile(filePath))
            {
                return;
            }

            string logoFilePath;
            try
            {
                logoFilePath = await _logoImporter.CopyLogoToThemingDirectoryAsync(filePath);
            }
            catch (LogoFailedToBeAddedException)
            {
                return;
            }
            // The first logo creates the named resource. Later logos replace its value under the
            // same name.
            if (_themeResource == null)
            {
                _themeResource = _theme.AddResource(new MediaSource(logoFilePath), _logoResourceName);
            }
            else
            {
                _themeResource = _theme.UpdateResource(new MediaSource(logoFilePath), _logoResourceName);
            }
            // Logo, and with it the HasLogo notification, changes only once the panel raises
            // ThumbnailLoaded for this request key.
            _propertiesPanel.LoadThumbnailForFile(
                logoFilePath,
                _thumbnailRequestSource,
                _thumbnailLength,
                _thumbnailLength);
        }

        /// <summary>
        /// Expects an existing resource, because the reference is passed with the null-forgiving
        /// operator. Once _themeResource is null, HasLogo reads false, and the notification makes
        /// bindings re-read it.
        /// </summary>
        private void RemoveLogo()
        {
            _theme.RemoveResource(_themeResource!);
            _themeResource = null;
            OnPropertyChanged(nameof(HasLogo));
        }

        public IEnumerable<string> UnsupportedLogoExtensions { get; }
    }
}
