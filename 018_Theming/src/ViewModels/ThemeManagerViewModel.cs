/*
 * Backs the theme manager window: it tracks the theme chosen in the picker, exposes color, font
 * and logo view model collections built from it, and keeps a rendered preview current. Every
 * resource or tag change on the selected theme reserializes the whole theme and sends it to the
 * theme gate, which later raises ThumbnailLoaded with the image to show. Switching themes moves
 * these subscriptions to the new theme and rebuilds the collections. OK saves changed themes and
 * closes the window; Cancel reloads themes from the repository and closes. Dispose detaches the
 * handlers attached in the constructor.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using SharedManagedTypes.SupportedFileExtensions;
using SystemWrapper.IO;
using ObsaDex.ExtensibilityFramework.Camtasia;
using Theming.Helper;
using Theming.Logo;
using Theming.Model;
using Theming.Model.JsonConversion;
using Theming.OnboardingSplashPage;
using Theming.PickerControl;
using Theming.ThemeActions;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Fonts;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace Theming.ViewModels
{
    public class ThemeManagerViewModel : ViewModelBase, IDisposable
    {
        private readonly IThemeProvider _themeProvider;
        private readonly IThemeManagerThemePickerViewModel _themeManagerThemePickerViewModel;
        private readonly IActiveTheme _activeThemeViewModel;
        private readonly IFontLoader _fontLoader;
        private readonly IOnboardingStateProvider _onboardingStateProvider;
        private readonly IUrlLauncherGate _urlLauncherGate;
        private readonly IThemeManagerOwner _themeManagerOwner;
        private readonly IThemeGate _themeGate;
        private readonly IThemeSerializer _themeSerializer;
        private readonly ILogoImporter _logoImporter;
        private readonly ISupportedFileExtensionFilterBuilder _supportedFileExtensionFilterBuilder;
        private readonly IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// The theme whose resources are shown and whose modification events are subscribed. It
        /// must be the same object in the subscribe and unsubscribe calls, and it is replaced only
        /// inside the selection handler.
        /// </summary>
        private ITheme _themeManagerSelectedTheme;
        private ImageSource _themePreviewImage;
        private Color _backgroundColor;
        private ICommand _hideOnboardingSplashPageCommand;
        private ICommand _launchOnlineHelpCommand;
        private ICommand _okCommand;
        private ICommand _cancelCommand;

        public IThemeManagerThemePickerViewModel ThemeManagerThemePickerViewModel => _themeManagerThemePickerViewModel;

        public ObservableCollection<ThemeColorViewModel> ThemeColors { get; private set; }
        public ObservableCollection<ThemeFontViewModel> ThemeFonts { get; private set; }
        public ObservableCollection<ThemeLogoViewModel> ThemeLogos { get; private set; }
        public AnnotationBackgroundColorViewModel AnnotationBackgroundColorViewModel { get; set; }
        public IThemeModifyActionsViewModel CreateNewThemeViewModel { get; }
        public IThemeModifyActionsViewModel ThemeModifyActionsViewModel { get; }

        public ThemeManagerViewModel(IThemeProvider themeProvider, IThemeManagerThemePickerViewModel themeManagerThemePickerViewModel,
                IActiveTheme activeThemeViewModel, IFontLoader fontLoader, IOnboardingStateProvider onboardingStateProvider,
                IUrlLauncherGate urlLauncherGate, IThemeManagerOwner themeManagerOwner, IThemeGate themeGate, IThemeSerializer themeSerializer,
                ILogoImporter logoImporter, ISupportedFileExtensionFilterBuilder supportedFileExtensionFilterBuilder,
                IThemeModifyActionsViewModel createNewThemeViewModel, IThemeModifyActionsViewModel themeModifyActionsViewModel, IPropertiesPanel propertiesPanel)
        {
            _themeProvider = themeProvider ?? throw new ArgumentNullException(nameof(themeProvider));
            _activeThemeViewModel = activeThemeViewModel ?? throw new ArgumentNullException(nameof(activeThemeViewModel));
            _onboardingStateProvider = onboardingStateProvider ?? throw new ArgumentNullException(nameof(onboardingStateProvider));
            _themeManagerThemePickerViewModel = themeManagerThemePickerViewModel ?? throw new ArgumentNullException(nameof(themeManagerThemePickerViewModel));
            _fontLoader = fontLoader ?? throw new ArgumentNullException(nameof(fontLoader));
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));
            _themeManagerOwner = themeManagerOwner ?? throw new ArgumentNullException(nameof(themeManagerOwner));
            _themeSerializer = themeSerializer ?? throw new ArgumentNullException(nameof(themeSerializer));
            _themeGate = themeGate ?? throw new ArgumentNullException(nameof(themeGate));
            _logoImporter = logoImporter ?? throw new ArgumentNullException(nameof(logoImporter));
            _supportedFileExtensionFilterBuilder = supportedFileExtensionFilterBuilder ?? throw new ArgumentNullException(nameof(supportedFileExtensionFilterBuilder));
            CreateNewThemeViewModel = createNewThemeViewModel ?? throw new ArgumentNullException(nameof(createNewThemeViewModel));
            ThemeModifyActionsViewModel = themeModifyActionsViewModel ?? throw new ArgumentNullException(nameof(themeModifyActionsViewModel));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            // The picker must already have a selected item here; its theme seeds the collections
            // and the first preview.
            _themeManagerSelectedTheme = _themeManagerThemePickerViewModel.SelectedItem.Theme;
            ThemeColors = OnInitializeThemeColors();
            ThemeFonts = OnInitializeThemeFonts();
            ThemeLogos = OnInitializeThemeLogos();
            _themeProvider.ThemeListUpdated += ThemeProvider_ThemeListUpdated;
            AnnotationBackgroundColorViewModel = new AnnotationBackgroundColorViewModel(_themeManagerThemePickerViewModel);
            _themeGate.ThumbnailLoaded += OnThemePreviewThumbnailLoaded;
            // The ThumbnailLoaded handler is attached before the first preview request, so a
            // thumbnail raised in response to this request reaches the handler.
            _themeGate.ApplyThemeToThemePreview(_themeSerializer.SerializeTheme(_themeManagerSelectedTheme));
            _themeManagerThemePickerViewModel.SelectedThemeHasChanged += _themeManagerThemePickerViewModel_SelectedThemeHasChanged;
            _themeManagerSelectedTheme.ResourceModified += OnUpdatePreview;
            _themeManagerSelectedTheme.TagModified += OnUpdatePreview;
        }

        /// <summary>
        /// Freezing makes the WPF image immutable and usable from threads other than the one that
        /// created it, so bindings can read it whichever thread raised the event. A null thumbnail
        /// clears the preview.
        /// </summary>
        private void OnThemePreviewThumbnailLoaded(object sender, ExtensibilityThumbnailLoadedEventArgs e)
        {
            e.Thumbnail?.Freeze();
            ThemePreviewImage = e.Thumbnail;
        }

        public bool HasThemePreviewImage => ThemePreviewImage != null;

        public ImageSource ThemePreviewImage
        {
            get => _themePreviewImage;
            set
            {
                // HasThemePreviewImage is computed from this property, so its change is raised
                // here, only when the image actually changes.
                if (SetProperty(ref _themePreviewImage, value))
                    OnPropertyChanged(nameof(HasThemePreviewImage));
            }
        }

        public Color BackgroundColor
        {
            get => _backgroundColor;
            set
            {
                // The preview background is pushed to the gate only on a real change.
                if (SetProperty(ref _backgroundColor, value))
                    ChangeThemePreviewBackground();
            }
        }

        private void ChangeThemePreviewBackground() => _themeGate.ChangeThemePreviewBackgroundColor(BackgroundColor);

        /// <summary>
        /// Handlers are detached from the old theme before the field is replaced. Otherwise edits
        /// to the old theme would still trigger preview renders of the current theme, and the old
        /// theme would keep referencing this view model.
        /// </summary>
        private void _themeManagerThemePickerViewModel_SelectedThemeHasChanged(object sender, SelectedThemeEventArgs e)
        {
            _themeManagerSelectedTheme.ResourceModified -= OnUpdatePreview;
            _themeManagerSelectedTheme.TagModified -= OnUpdatePreview;
            _themeManagerSelectedTheme = e.Theme;
            ThemeColors = OnInitializeThemeColors();
            ThemeFonts = OnInitializeThemeFonts();
            ThemeLogos = OnInitializeThemeLogos();
            // The collection properties have private setters without notification, so bindings
            // learn of the new collections only through these raised changes.
            OnPropertyChanged(nameof(ThemeColors));
            OnPropertyChanged(nameof(ThemeFonts));
            OnPropertyChanged(nameof(ThemeLogos));
            _themeGate.ApplyThemeToThemePreview(_themeSerializer.SerializeTheme(e.Theme));
            _themeManagerSelectedTheme.ResourceModified += OnUpdatePreview;
            _themeManagerSelectedTheme.TagModified += OnUpdatePreview;
        }

        /// <summary>
        /// Serializes the whole current theme on every resource or tag change and sends it for a
        /// fresh preview, so each change causes one full render request.
        /// </summary>
        private void OnUpdatePreview(object sender, EventArgs e)
        {
            _themeGate.ApplyThemeToThemePreview(_themeSerializer.SerializeTheme(_themeManagerSelectedTheme));
        }

        /// <summary>
        /// Raised so the view re-reads ShowThemeOnboarding after the theme list changes.
        /// </summary>
        private void ThemeProvider_ThemeListUpdated(object sender, ThemeListUpdatedEventArgs e) => OnPropertyChanged(nameof(ShowThemeOnboarding));

        private ObservableCollection<ThemeColorViewModel> OnInitializeThemeColors() => ThemeColorViewModelCollectionGenerator.Generate(_themeManagerSelectedTheme);
        private ObservableCollection<ThemeFontViewModel> OnInitializeThemeFonts() => ThemeFontViewModelCollectionGenerator.Generate(_fontLoader, _themeManagerSelectedTheme);

        private ObservableCollection<ThemeLogoViewModel> OnInitializeThemeLogos()
        {
            // A new file wrapper is created on each build. Building can also remove theme
            // resources whose logo files are missing.
            return ThemeLogoViewModelCollectionGenerator.Generate(_themeManagerSelectedTheme, _logoImporter, _supportedFileExtensionFilterBuilder, new FileWrap(), _propertiesPanel);
        }

        /// <summary>
        /// The active theme is looked up again by Id after reloading, because it is matched against
        /// the provider's current list. If no theme in that list has that Id, ActiveTheme becomes
        /// null.
        /// </summary>
        private void ReloadThemes()
        {
            _themeProvider.LoadThemesFromRepository();
            var activeThemeId = _activeThemeViewModel.ActiveTheme?.Id;
            _activeThemeViewModel.ActiveTheme = _themeProvider.GetAll().FirstOrDefault(t => t.Id == activeThemeId);
        }

        public bool ShowThemeOnboarding => !_onboardingStateProvider.OnboardingWasShown;

        /// <summary>
        /// Records that onboarding was shown and raises the change so the splash page hides.
        /// </summary>
        private void HideOnboardingSplashPage()
        {
            _onboardingStateProvider.OnboardingWasShown = true;
            OnPropertyChanged(nameof(ShowThemeOnboarding));
        }

        public ICommand HideOnboardingSplashPageCommand => _hideOnboardingSplashPageCommand ?? (_hideOnboardingSplashPageCommand = new RelayCommand(HideOnboardingSplashPage, () => true));

        private void LaunchOnlineHelp() => _urlLauncherGate.LaunchOnlineHelp(HelpTopics.CreatingThemedProductions);

        public ICommand LaunchOnlineHelpCommand => _launchOnlineHelpCommand ?? (_launchOnlineHelpCommand = new RelayCommand(LaunchOnlineHelp, () => true));

        public ICommand OKCommand => _okCommand ?? (_okCommand = new RelayCommand(OnOKCommand));

        /// <summary>
        /// Changed themes are saved before the window is dismissed with a true result.
        /// </summary>
        private void OnOKCommand()
        {
            _themeProvider.UpdateAllChangedThemes();
            _themeManagerOwner.DismissWindow(true);
        }

        public ICommand CancelCommand => _cancelCommand ?? (_cancelCommand = new RelayCommand(OnCancelCommand));

        /// <summary>
        /// Reloading from the repository happens before dismissal, and the previously active theme
        /// is restored by Id from the reloaded list.
        /// </summary>
        private void OnCancelCommand()
        {
            ReloadThemes();
            _themeManagerOwner.DismissWindow(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the managed path does work. It disposes the background color view model and removes
        /// the five handlers added in the constructor. It uses the theme currently held, which is
        /// the one last subscribed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                AnnotationBackgroundColorViewModel.Dispose();
                _themeManagerThemePickerViewModel.SelectedThemeHasChanged -= _themeManagerThemePickerViewModel_SelectedThemeHasChanged;
                _themeProvider.ThemeListUpdated -= ThemeProvider_ThemeListUpdated;
                _themeManagerSelectedTheme.ResourceModified -= OnUpdatePreview;
                _themeManagerSelectedTheme.TagModified -= OnUpdatePreview;
                _themeGate.ThumbnailLoaded -= OnThemePreviewThumbnailLoaded;
            }
        }
    }
}
