namespace WPFPropertiesPanel.QuickProperties
{
    using System;
    using System.Linq;
    using System.Collections.ObjectModel;
    using System.Windows.Input;

    using InteropDependencies.PropertiesPanel;
    using InteropDependencies.QuickProperties;
    using InteropDependencies.Thumbnail;
    using Theming.PickerControl;
    using WPFCommonFiles;
    using WPFCommonFiles.Interfaces;
    using WPFCommonViewModel.Command;
    using WPFCommonViewModel.ViewModel;
    using WPFElementsRes.Properties;
    using WPFPropertiesPanel.ViewModel;

    /// <summary>
    /// Defines a view model that holds a list of quick properties.
    /// </summary>
    public class QuickPropertiesViewModel : ViewModelBase, IQuickPropertiesViewModel
    {
        #region Private members

        /// <summary>
        /// Supplies the flags read and written in UpdateUI; this view model resets and sets them on
        /// every refresh.
        /// </summary>
        private readonly ITimelineSelectionState _timelineSelectionState;
        private readonly IHeaderTitleViewModel _headerTitleViewModel;
        private readonly IQuickPropertyViewModelResolver _quickPropertyViewModelResolver;
        private readonly IPropertiesPanel _propertiesGate;
        private readonly IQuickPropertyEditorLauncher _quickPropertyEditorLauncher;
        private bool _multipleSelected;
        private object _TabHeaderToolTip;
        private object _TabContent;
        private string _sectionHeaderTitle;
        private bool _shouldShowContentView;
        private ICommand _launchQuickPropertyEditorCommand;

        #endregion

        /// <summary>
        /// Gets the theme picker view model.
        /// </summary>
        public IThemePickerViewModel QuickPropertiesPropertiesPanelThemePickerViewModel { get; private set; }

        /// <summary>
        /// Gets the collection of quick property view models.
        /// </summary>
        public ObservableCollection<BaseQuickPropertyViewModel> QuickPropertyViewModels { get; } = new ObservableCollection<BaseQuickPropertyViewModel>();

        /// <summary>
        /// Initializes a new instance of the <see cref="QuickPropertiesViewModel" /> class.
        /// </summary>
        /// <param name="themePickerFactory">The theme picker factory.</param>
        /// <param name="timelineSelectionState">The timeline selection state.</param>
        /// <param name="headerTitleViewModel">The header title view model.</param>
        /// <param name="quickPropertyViewModelResolver">The quick property view model resolver.</param>
        /// <param name="propertiesGate">The properties panel gate.</param>
        /// <param name="quickPropertyEditorLauncher">The quick property editor launcher.</param>
        /// <exception cref="ArgumentNullException">Thrown if the theme picker factory is null.
        /// </exception>
        /// <exception cref="ArgumentNullException">Thrown if the timeline selection state is null.
        /// </exception>
        /// <exception cref="ArgumentNullException">Thrown if the quick property view model resolver is null.
        /// </exception>
        /// <exception cref="ArgumentNullException">Thrown if the properties panel's gate is null.
        /// </exception>
        /// <exception cref="ArgumentNullException">Thrown if the header title view model is null.
        /// </exception>
        /// <exception cref="ArgumentNullException">Thrown if the quick property editor launcher is null.
        /// </exception>
        public QuickPropertiesViewModel(
            IThemePickerFactory themePickerFactory,
            ITimelineSelectionState timelineSelectionState,
            IHeaderTitleViewModel headerTitleViewModel,
            IQuickPropertyViewModelResolver quickPropertyViewModelResolver,
            IPropertiesPanel propertiesGate,
            IQuickPropertyEditorLauncher quickPropertyEditorLauncher)
        {
            #region Input Parameters Validation

            // The factory is only used once in the constructor, so it is checked but never stored.
            if (themePickerFactory == null)
            {
                throw new ArgumentNullException(nameof(themePickerFactory));
            }

            _timelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _headerTitleViewModel = headerTitleViewModel ?? throw new ArgumentNullException(nameof(headerTitleViewModel));
            _quickPropertyViewModelResolver = quickPropertyViewModelResolver ?? throw new ArgumentNullException(nameof(quickPropertyViewModelResolver));
            _propertiesGate = propertiesGate ?? throw new ArgumentNullException(nameof(propertiesGate));
            _quickPropertyEditorLauncher = quickPropertyEditorLauncher ?? throw new ArgumentNullException(nameof(quickPropertyEditorLauncher));

            #endregion

            // Created once per view model; UpdateUI refreshes it only when it is a
            // PropertiesPanelThemePickerViewModel.
            QuickPropertiesPropertiesPanelThemePickerViewModel = themePickerFactory.CreateQuickPropertiesThemePicker();
        }

        /// <summary>
        /// Gets or sets a value indicating whether multiple objects are selected.
        /// </summary>
        public bool MultipleSelected
        {
            get
            {
                return _multipleSelected;
            }
            set
            {
                // SetProperty raises change notification only when the value actually differs.
                SetProperty(ref _multipleSelected, value);
            }
        }

        /// <summary>
        /// Gets or sets the tool tip of the tab header.
        /// </summary>
        public object TabHeaderToolTip
        {
            get
            {
                return _TabHeaderToolTip;
            }
            set
            {
                SetProperty(ref _TabHeaderToolTip, value);
            }
        }

        /// <summary>
        /// Gets or sets the content of the tab.
        /// </summary>
        public object TabContent
        {
            get
            {
                return _TabContent;
            }
            set
            {
                SetProperty(ref _TabContent, value);
            }
        }

        /// <summary>
        /// Gets or sets the section header title.
        /// </summary>
        public string SectionHeaderTitle
        {
            get
            {
                return _sectionHeaderTitle;
            }
            set
            {
                // The stored value is the formatted title, so the getter never returns what was
                // assigned. Assigning the getter's result back formats it a second time.
                string titleProcessedString = string.Format(
                    Resources.IDS_QuickProperties_SectionHeaderTitle,
                    value);
                SetProperty(ref _sectionHeaderTitle, titleProcessedString);
            }
        }

        /// <summary>
        /// Gets or sets a value which indicate whether the quick properties view should be displayed or
        /// not.
        /// </summary>
        public bool ShouldShowContentView
        {
            get
            {
                return _shouldShowContentView;
            }
            set
            {
                SetProperty(ref _shouldShowContentView, value);
            }
        }

        /// <summary>
        /// The method is called when a thumbnail has been loaded
        /// </summary>
        /// <param name="thumbnailLoadedArgs">Returned data when a thumbnail is loaded.</param>
        public void ThumbnailLoaded(ThumbnailLoadedEventArgs thumbnailLoadedArgs)
        {
            // Every quick property receives every thumbnail and decides for itself whether it
            // applies.
            foreach (var quickPropertyVM in QuickPropertyViewModels)
            {
                quickPropertyVM.ThumbnailLoaded(thumbnailLoadedArgs);
            }
        }

        /// <summary>
        /// Gets the launch quick property editor command.
        /// </summary>
        public ICommand LaunchQuickPropertyEditorCommand
        {
            get
            {
                // Created lazily and cached so bindings always see the same command instance; each
                // execution opens a new editor dialog.
                return _launchQuickPropertyEditorCommand ??
                       (_launchQuickPropertyEditorCommand = new RelayCommand(_quickPropertyEditorLauncher.Launch));
            }
        }

        /// <summary>
        /// Updates the UI.
        /// </summary>
        public void UpdateUI()
        {
            // Cleared first so a refresh that returns early or gets no arguments leaves it false
            // rather than stale from an earlier selection.
            _timelineSelectionState.MediaWithQuickPropertiesSelected = false;

            // Without a group that has quick properties, nothing else is refreshed, including the
            // theme picker.
            if (!_timelineSelectionState.GroupWithQuickPropertySelected)
            {
                return;
            }

            // A null result skips the content refresh; the previously built view models and
            // visibility stay as they were.
            QuickPropertiesEventArgs quickPropertyArgs = _propertiesGate.GetQuickPropertyArgs();

            if (null != quickPropertyArgs)
            {
                //// Keep in memory the last quick property selected Media type so that the Property Panel can willfully
                //// stay opened even when clearing timeline (thus deselecting the Media type) if no other property editor
                //// is also available then quick properties.
                _timelineSelectionState.MediaWithQuickPropertiesSelected =
                    quickPropertyArgs.MediaWithQuickPropertiesSelected;

                // Assigned before the header title, so both reflect the same arguments.
                MultipleSelected = quickPropertyArgs.MultipleQuickPropertyMediaSelected;
                SectionHeaderTitle = _headerTitleViewModel.MediaName;

                // The resolver receives the existing collection rather than returning a new one,
                // so bindings to QuickPropertyViewModels keep working.
                _quickPropertyViewModelResolver.BuildQuickPropertyViewModels(
                    QuickPropertyViewModels,
                    quickPropertyArgs.QuickProperties);

                // Evaluated after the rebuild; an empty result hides the content view.
                ShouldShowContentView = QuickPropertyViewModels.Any();
            }

            (QuickPropertiesPropertiesPanelThemePickerViewModel as PropertiesPanelThemePickerViewModel)?.UpdateUI();
        }
    }
}
