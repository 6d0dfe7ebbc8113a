/*
 * Runs a theme-management window. It follows the theme chosen in a picker, builds color, font and
 * logo item collections for that theme, and keeps a rendered preview current. It does this by
 * serializing the theme and handing it to the theme gate whenever the selection changes or a
 * resource or tag of the current theme is modified. The gate reports back through ThumbnailLoaded,
 * which sets the preview image. OK saves every changed theme through the provider and dismisses
 * the window with true. Cancel reloads themes, restores the active theme by id and dismisses with
 * false. Dispose detaches the handlers attached here.
 */
using InteropDependencies.ExternalWebAccess;
using IThemeGate = WPFCommonFiles.Interfaces.IThemeGate;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Input;
using System.Windows.Media;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using Theming.Helper;
using Theming.Model;
using Theming.OnboardingSplashPage;
using Theming.Model.JsonConversion;
using Theming.Logo;
using Theming.PickerControl;
using Theming.ThemeActions;
using WPFCommonFiles.Fonts;
using InteropDependencies.Thumbnail;
using InteropDependencies.PropertiesPanel;
using SharedManagedTypes.SupportedFileExtensions;
using SystemWrapper.IO;
using System.Resources;
using IPropertiesPanel = WPFCommonFiles.Interfaces.IPropertiesPanel;

namespace Theming.ViewModels
{
    public class ThemeManagerViewModel : ViewModelBase, IDisposable
    {
        private readonly IThemeProvider _themeProvider;
        private readonly IActiveTheme _activeThemeViewModel;
        private readonly IFontLoader _fontLoader;
        private readonly IOnboardingStateProvider _onboardingStateProvider;
        private readonly IUrlLauncherGate _urlLauncherGate;
        private readonly IThemeManagerOwner _themeManagerOwner;
        private readonly IThemeGate _themeGate;
        private readonly IThemeSerializer _themeSerializer;
        private readonly ILogoImporter _logoImporter;
        private readonly ISupportedFileExtensionChecker _supportedFileExtensionChecker;
        private readonly ISupportedFileExtensionFilterBuilder _supportedFileExtensionFilterBuilder;
        private readonly IPropertiesPanel _propertiesPanel;

        /// <summary>
        /// Every dependency is required, and a null argument throws ArgumentNullException. The
        /// picker must already have a SelectedItem, because its theme is read right after the
        /// checks.
        /// </summary>
        public ThemeManagerViewModel(IThemeProvider themeProvider,
                                     IThemeManagerThemePickerViewModel themeManagerThemePickerViewModel,
                                     IActiveTheme activeThemeViewModel,
                                     IFontLoader fontLoader,
                                     IOnboardingStateProvider onboardingStateProvider,
                                     IUrlLauncherGate urlLauncherGate,
                                     IThemeManagerOwner themeManagerOwner,
                                     IThemeGate themeGate,
                                     IThemeSerializer themeSerializer,
                                     ILogoImporter logoImporter,
                                     ISupportedFileExtensionChecker supportedFileExtensionChecker,
                                     ISupportedFileExtensionFilterBuilder supportedFileExtensionFilterBuilder,
                                     CreateNewThemeViewModel createNewThemeViewModel,
                                     ThemeModifyActionsViewModel themeModifyActionsViewModel,
                                     IPropertiesPanel propertiesPanel)
        {
            _themeProvider = themeProvider ?? throw new ArgumentNullException(nameof(themeProvider));
            _activeThemeViewModel = activeThemeViewModel ?? throw new ArgumentNullException(nameof(activeThemeViewModel));
            _onboardingStateProvider = onboardingStateProvider ?? throw new ArgumentNullException(nameof(onboardingStateProvider));
            ThemeManagerThemePickerViewModel = themeManagerThemePickerViewModel ?? throw new ArgumentNullException(nameof(themeManagerThemePickerViewModel));
            _fontLoader = fontLoader ?? throw new ArgumentNullException(nameof(fontLoader));
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
            _themeManagerOwner = themeManagerOwner ?? throw new System.ArgumentNullException(nameof(themeManagerOwner));
            _themeSerializer = themeSerializer ?? throw new ArgumentNullException(nameof(themeSerializer));
            _themeGate = themeGate ?? throw new ArgumentNullException(nameof(themeGate));
            _logoImporter = logoImporter ?? throw new ArgumentNullException(nameof(logoImporter));
            _supportedFileExtensionChecker = supportedFileExtensionChecker ?? throw new ArgumentNullException(nameof(supportedFileExtensionChecker));
            _supportedFileExtensionFilterBuilder = supportedFileExtensionFilterBuilder ?? throw new ArgumentNullException(nameof(supportedFileExtensionFilterBuilder));
            CreateNewThemeViewModel = createNewThemeViewModel ?? throw new ArgumentNullException(nameof(createNewThemeViewModel));
            ThemeModifyActionsViewModel = themeModifyActionsViewModel ?? throw new ArgumentNullException(nameof(themeModifyActionsViewModel));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));

            // This has to come before the three collection builds, because each generator reads
            // this field. A null SelectedItem throws here.
            _themeManagerSelectedTheme = ThemeManagerThemePickerViewModel.SelectedItem.Theme;

            ThemeColors = OnInitializeThemeColors();
            ThemeFonts = OnInitializeThemeFonts();
            ThemeLogos = OnInitializeThemeLogos();

            _themeProvider.ThemeListUpdated += ThemeProvider_ThemeListUpdated;
            AnnotationBackgroundColorViewModel = new AnnotationBackgroundColorViewModel(ThemeManagerThemePickerViewModel);
            // The thumbnail handler is attached before the first preview request, so a thumbnail
            // raised during that request still reaches ThemePreviewImage.
            _themeGate.ThumbnailLoaded += OnThemePreviewThumbnailLoaded;
            _themeGate.ApplyThemeToThemePreview(_themeSerializer.SerializeTheme(_themeManagerSelectedTheme));

            ThemeManagerThemePickerViewModel.SelectedThemeHasChanged += _themeManagerThemePickerViewModel_SelectedThemeHasChanged;

            // Edits to the selected theme's resources or tags re-serialize it and refresh the
            // preview. These two handlers are moved to the new theme whenever the selection
            // changes.
            _themeManagerSelectedTheme.ResourceModified += OnUpdatePreview;
            _themeManagerSelectedTheme.TagModified += OnUpdatePreview;
        }

        /// <summary>
        /// Freezing makes the bitmap read-only, which WPF requires before an image created on
        /// another thread can be used by bindings. A null thumbnail clears the preview, and
        /// HasThemePreviewImage then turns false.
        /// </summary>
        private void OnThemePreviewThumbnailLoaded(object sender, ThumbnailLoadedEventArgs e)
        {
            if (e.Thumbnail != null)
            {
                e.Thumbnail.Freeze();
            }
            ThemePreviewImage = e.Thumbnail;
        }

        public bool HasThemePreviewImage => ThemePreviewImage != null;

        public IThemeManagerThemePickerViewModel ThemeManagerThemePickerViewModel { get; }

        public ObservableCollection<ThemeColorViewModel> ThemeColors { get; private set; }

        public ObservableCollection<ThemeFontViewModel> ThemeFonts { get; private set; }

        public ObservableCollection<ThemeLogoViewModel> ThemeLogos { get; private set; }

        public ImageSource ThemePreviewImage
        {
            get { return _themePreviewImage; }
            set
            {
                // SetProperty returns true only when the value actually changed. Only then is the
                // dependent HasThemePreviewImage notified.
                if (SetProperty(ref _themePreviewImage, value))
                {
                    OnPropertyChanged(nameof(HasThemePreviewImage));
                }
            }
        }
        
        public Color BackgroundColor
        {
            get { return _backgroundColor; }
            set
            {
                // The new color goes to the gate only on a real change, so setting the same color
                // twice sends nothing.
                if(SetProperty(ref _backgroundColor, value))
                {
                    ChangeThemePreviewBackground();
                }
            }
        }

        private void ChangeThemePreviewBackground()
        {
            _themeGate.ChangeThemePreviewBackgroundColor(BackgroundColor);
        }

        public AnnotationBackgroundColorViewModel AnnotationBackgroundColorViewModel { get; set; }

        public CreateNewThemeViewModel CreateNewThemeViewModel { get; }

        public ThemeModifyActionsViewModel ThemeModifyActionsViewModel { get; }

        /// <summary>
        /// Always the theme that currently holds the ResourceModified and TagModified handlers, and
        /// the one OnUpdatePreview serializes.
        /// </summary>
        private Theming.Model.ITheme _themeManagerSelectedTheme;
        private ImageSource _themePreviewImage;
        private Color _backgroundColor;

        /// <summary>
        /// The handlers must come off the old theme before the field is replaced. Otherwise edits
        /// to the old theme would still fire OnUpdatePreview, which would then serialize and render
        /// the new theme. The collections are replaced rather than cleared, and their setters raise
        /// nothing, so change notifications are sent by hand so bindings pick up the new instances.
        /// </summary>
        private void _themeManagerThemePickerViewModel_SelectedThemeHasChanged(object sender, SelectedThemeEventArgs e)
        {
            _themeManagerSelectedTheme.ResourceModified -= OnUpdatePreview;
            _themeManagerSelectedTheme.TagModified -= OnUpdatePreview;
            _themeManagerSelectedTheme = e.Theme;
            ThemeColors = OnInitializeThemeColors();
            ThemeFonts = OnInitializeThemeFonts();
            ThemeLogos = OnInitializeThemeLogos();
            OnPropertyChanged(nameof(ThemeColors));
            OnPropertyChanged(nameof(ThemeFonts));
            OnPropertyChanged(nameof(ThemeLogos));
            // e.Theme is the same object as the field just assigned, so this renders the newly
            // selected theme.
            _themeGate.ApplyThemeToThemePreview(_themeSerializer.SerializeTheme(e.Theme));
            _themeManagerSelectedTheme.ResourceModified += OnUpdatePreview;
            _themeManagerSelectedTheme.TagModified += OnUpdatePreview;
        }

        private void OnUpdatePreview(object sender, EventArgs e)
        {
            _themeGate.ApplyThemeToThemePreview(_themeSerializer.SerializeTheme(_themeManagerSelectedTheme));
        }

        /// <summary>
        /// Only raises a notification. The value itself is read again from the onboarding state
        /// provider when ShowThemeOnboarding is evaluated.
        /// </summary>
        private void ThemeProvider_ThemeListUpdated(object? sender, ThemeListUpdatedEventArgs e)
        {
            OnPropertyChanged(nameof(ShowThemeOnboarding));
        }

        private ObservableCollection<ThemeColorViewModel> OnInitializeThemeColors()
        {
            return ThemeColorViewModelCollectionGenerator.Generate(_themeManagerSelectedTheme);
        }

        private ObservableCollection<ThemeFontViewModel> OnInitializeThemeFonts()
        {
            return ThemeFontViewModelCollectionGenerator.Generate(_fontLoader, _themeManagerSelectedTheme);
        }

        private ObservableCollection<ThemeLogoViewModel> OnInitializeThemeLogos()
        {
            // A fresh FileWrap is passed each time the logo collection is rebuilt, so no file
            // wrapper is shared between selections.
            return ThemeLogoViewModelCollectionGenerator.Generate(_themeManagerSelectedTheme, _logoImporter, _supportedFileExtensionChecker, _supportedFileExtensionFilterBuilder, new FileWrap(), _propertiesPanel);
        }

        /// <summary>
        /// Reloading from the repository drops in-memory changes. The active theme is then swapped
        /// for the reloaded object with the same id. If that id is no longer present, or no theme
        /// was active, ActiveTheme becomes null. For example, an active theme with id 7 that is
        /// missing after the reload leaves ActiveTheme null.
        /// </summary>
        private void ReloadThemes()
        {
            _themeProvider.LoadThemesFromRepository();
            // The id is read after the reload, while ActiveTheme still points at the previous
            // object, so the lookup below can find its replacement.
            var activeThemeId = _activeThemeViewModel.ActiveTheme?.Id;
            _activeThemeViewModel.ActiveTheme = _themeProvider.GetAll().FirstOrDefault(t => t.Id == activeThemeId);
        }

        /// <summary>
        /// Stays true until HideOnboardingSplashPage sets the provider's flag.
        /// </summary>
        public bool ShowThemeOnboarding => !_onboardingStateProvider.OnboardingWasShown;

        private void HideOnboardingSplashPage()
        {
            _onboardingStateProvider.OnboardingWasShown = true;
            OnPropertyChanged(nameof(ShowThemeOnboarding));
        }

        private ICommand _hideOnboardingSplashPageCommand;
        /// <summary>
        /// The command is created on first access and cached, so bindings always get the same
        /// instance. The other commands below follow the same pattern.
        /// </summary>
        public ICommand HideOnboardingSplashPageCommand => _hideOnboardingSplashPageCommand ?? (_hideOnboardingSplashPageCommand = new RelayCommand(HideOnboardingSplashPage));

        private void LaunchOnlineHelp()
        {
            _urlLauncherGate.LaunchOnlineHelp(HelpTopics.Themes);
        }

        private ICommand _launchOnlineHelpCommand;
        public ICommand LaunchOnlineHelpCommand => _launchOnlineHelpCommand ?? (_launchOnlineHelpCommand = new RelayCommand(LaunchOnlineHelp));


        private ICommand _okCommand;
        public ICommand OKCommand => _okCommand ?? (_okCommand = new RelayCommand(OnOKCommand));

        private void OnOKCommand()
        {
            // Changes are persisted before the window closes, and the true result reports that the
            // dialog was accepted.
            _themeProvider.UpdateAllChangedThemes();
            _themeManagerOwner.DismissWindow(true);
        }

        ICommand _cancelCommand;
        public ICommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(OnCancelCommand));

        void OnCancelCommand()
        {
            // Edits made in the dialog are discarded by reloading before the window is dismissed
            // with false.
            ReloadThemes();
            _themeManagerOwner.DismissWindow(false);
        }

        #region IDisposable Support

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// A call with disposing set to false does nothing. With true, it disposes the annotation
        /// color view model created in the constructor and detaches each handler this class
        /// attached. The theme handlers come off the currently selected theme, the only one still
        /// holding them.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                return;
            }

            AnnotationBackgroundColorViewModel.Dispose();
            ThemeManagerThemePickerViewModel.SelectedThemeHasChanged -= _themeManagerThemePickerViewModel_SelectedThemeHasChanged;
            _themeProvider.ThemeListUpdated -= ThemeProvider_ThemeListUpdated;
            _themeManagerSelectedTheme.ResourceModified -= OnUpdatePreview;
            _themeManagerSelectedTheme.TagModified -= OnUpdatePreview;
            _themeGate.ThumbnailLoaded -= OnThemePreviewThumbnailLoaded;
        }

        #endregion IDisposable Support
    }
}
