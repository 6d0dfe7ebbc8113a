/*
 * Backs the modal quick property editor dialog, which holds two lists of editor items: the quick
 * properties currently shown for the selected media, and the unused default properties that can
 * still be added. Both lists are built once from the quick properties gate through the view model
 * creator. The add and remove commands move one item between the lists. Every change to either
 * list makes the linking service evaluate the visible list again and raises the matching Has...
 * notification; the link and unlink commands re-evaluate explicitly because they do not change
 * list membership. The primary button sets the dialog result and writes the visible list back
 * through the gate.
 */
namespace WPFPropertiesPanel.QuickProperties
{
    using System;
    using System.Linq;
    using System.Collections.ObjectModel;
    using System.Collections.Specialized;
    using System.Windows;
    using System.Windows.Input;

    using InteropDependencies.ExternalWebAccess;
    using InteropDependencies.QuickProperties;
    using WPFCommonControls.ExtensionMethods;
    using WPFCommonFiles.QuickProperties;
    using WPFCommonViewModel.Command;
    using WPFElementsRes.Properties;
    using WPFSharedFiles.Dialogs;
    using IQuickProperties = WPFCommonFiles.Interfaces.IQuickProperties;

    /// <summary>
    /// The quick property editor view model
    /// </summary>
    public class QuickPropertyEditorViewModel : ReusableDialogViewModel
    {
        #region Private members

        private readonly IQuickProperties _quickPropertiesGate;
        private readonly IQuickPropertyViewModelCreator _quickPropertyViewModelCreator;
        private readonly IQuickPropertyLinkingService _linkingService;
        private readonly IUrlLauncherGate _urlLauncherGate;
        /// <summary>
        /// Built on first access, but the constructor reads both properties when subscribing to
        /// their events, so both lists are in fact created during construction rather than
        /// deferred.
        /// </summary>
        private readonly Lazy<ObservableCollection<IQuickPropertyEditorQuickProperty>> _availableProperties;
        private readonly Lazy<ObservableCollection<IQuickPropertyEditorQuickProperty>> _visibleProperties;
        /// <summary>
        /// Each command is created on its first get and cached, so every binding receives the same
        /// instance.
        /// </summary>
        private ICommand _addPropertyCommand;
        private ICommand _removePropertyCommand;
        private ICommand _linkObjectsCommand;
        private ICommand _unlinkObjectsCommand;

        #endregion

        /// <summary>
        /// Initializes a new instance of the <see cref="QuickPropertyEditorViewModel" /> class.
        /// </summary>
        /// <param name="quickPropertiesGate">The quick properties gate.</param>
        /// <param name="quickPropertyViewModelCreator">The quick property view model creator.</param>
        /// <param name="linkingService">The quick property linking service.</param>
        /// <param name="urlLauncherGate">The URL launcher gate.</param>
        /// <exception cref="ArgumentNullException">
        /// Thrown if the quickPropertiesGate parameter is null.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// Thrown if the quickPropertyViewModelCreator parameter is null.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// Thrown if the linkingService parameter is null.
        /// </exception>
        /// <exception cref="ArgumentNullException">
        /// Thrown if the urlLauncherGate parameter is null.
        /// </exception>
        public QuickPropertyEditorViewModel(IQuickProperties quickPropertiesGate,
            IQuickPropertyViewModelCreator quickPropertyViewModelCreator,
            IQuickPropertyLinkingService linkingService,
            IUrlLauncherGate urlLauncherGate)
        {
            _quickPropertiesGate = quickPropertiesGate ?? throw new ArgumentNullException(nameof(quickPropertiesGate));
            _quickPropertyViewModelCreator = quickPropertyViewModelCreator ?? throw new ArgumentNullException(nameof(quickPropertyViewModelCreator));
            _linkingService = linkingService ?? throw new ArgumentNullException(nameof(linkingService));
            _urlLauncherGate = urlLauncherGate ?? throw new ArgumentNullException(nameof(urlLauncherGate));

            // The factory methods use the gate and the creator, so these Lazy values must be built
            // after the null checks have assigned those fields.
            _availableProperties = new Lazy<ObservableCollection<IQuickPropertyEditorQuickProperty>>(OnInitializeAvailableProperties);
            _visibleProperties = new Lazy<ObservableCollection<IQuickPropertyEditorQuickProperty>>(OnInitializeVisibleProperties);

            // Button and header texts come from localized resources; the help button turned on
            // here is served by the ShowHelp override below.
            PrimaryButtonText = Resources.IDS_Save;
            SecondaryButtonText = Resources.IDS_Cancel;
            HeaderText = Resources.IDS_Quick_Property_Editor;
            ShowHelpButton = true;

            // Reading the properties here forces both Lazy values, so the gate is queried and the
            // editor items exist before the constructor returns.
            AvailableProperties.CollectionChanged += AvailableProperties_CollectionChanged;
            VisibleProperties.CollectionChanged += VisibleProperties_CollectionChanged;

            // The handlers fire only on later changes, so the starting visible list is evaluated
            // once here.
            _linkingService.EvaluateLinkability(VisibleProperties);
        }

        private ObservableCollection<IQuickPropertyEditorQuickProperty> OnInitializeAvailableProperties()
        {
            // Passes the default name set to the gate, which returns only those names not already
            // used by the selected media; ToList materializes the result before the editor items
            // are created.
            var defaultPropertyNames = _quickPropertiesGate.GetUnusedQuickPropertiesForSelectedMedia(DefaultQuickPropertyNamesProvider.DefaultNames).ToList();

            return _quickPropertyViewModelCreator.CreateEditorViewModels(defaultPropertyNames).ToObservableCollection();
        }

        private ObservableCollection<IQuickPropertyEditorQuickProperty> OnInitializeVisibleProperties()
        {
            // The names the gate reports for the selected media become the initial visible list,
            // the same list the template selector checks to choose the visible template.
            var quickPropertyNames = _quickPropertiesGate.GetQuickPropertiesForSelectedMedia().ToList();

            return _quickPropertyViewModelCreator.CreateEditorViewModels(quickPropertyNames).ToObservableCollection();
        }

        /// <summary>
        /// Gets the available properties.
        /// </summary>
        public ObservableCollection<IQuickPropertyEditorQuickProperty> AvailableProperties
        {
            get
            {
                return _availableProperties.Value;
            }
        }

        /// <summary>
        /// Gets the visible properties.
        /// </summary>
        public ObservableCollection<IQuickPropertyEditorQuickProperty> VisibleProperties
        {
            get
            {
                return _visibleProperties.Value;
            }
        }

        /// <summary>
        /// Gets the add property command.
        /// </summary>
        public ICommand AddPropertyCommand
        {
            get
            {
                return _addPropertyCommand ??
                       (_addPropertyCommand = new RelayCommand<IQuickPropertyEditorQuickProperty>(AddProperty));
            }
        }

        private void AddProperty(IQuickPropertyEditorQuickProperty quickPropertyViewModel)
        {
            // The item is removed before it is added, so one move raises two collection changes
            // and linkability is evaluated twice, the second time with the item already in the
            // visible list. Remove returns false for an item that is not in the list, and the item
            // is still added to the visible list.
            AvailableProperties.Remove(quickPropertyViewModel);
            VisibleProperties.Add(quickPropertyViewModel);
        }

        /// <summary>
        /// Gets the remove property command.
        /// </summary>
        public ICommand RemovePropertyCommand
        {
            get
            {
                return _removePropertyCommand ??
                       (_removePropertyCommand = new RelayCommand<IQuickPropertyEditorQuickProperty>(RemoveProperty));
            }
        }

        private void RemoveProperty(IQuickPropertyEditorQuickProperty quickPropertyViewModel)
        {
            // Mirror of AddProperty, except that unlinking runs after both moves. By then the
            // collection-changed evaluations have already happened, and the available list passed
            // to the linking service already contains the item.
            VisibleProperties.Remove(quickPropertyViewModel);
            AvailableProperties.Add(quickPropertyViewModel);

            _linkingService.UnlinkObjects(AvailableProperties, quickPropertyViewModel);
        }

        /// <summary>
        /// Primary button handler.
        /// </summary>
        protected override void PrimaryButtonHandler()
        {
            // Within this class, this is the only place that writes back through the gate. The
            // whole current visible list is sent, so items added and removed during the session
            // both reach the gate through this one call.
            DialogResult = true;
            _quickPropertiesGate.UpdateQuickProperties(VisibleProperties);
        }

        /// <summary>
        /// Gets a value indicating whether there are any available properties.
        /// </summary>
        public bool HasAvailableProperties
        {
            get
            {
                // Computed on every read with no backing field; the available list's
                // collection-changed handler raises the change notification that makes bindings
                // read it again.
                return AvailableProperties.Any();
            }
        }

        /// <summary>
        /// Gets a value indicating whether there are any visible properties.
        /// </summary>
        public bool HasVisibleProperties
        {
            get
            {
                return VisibleProperties.Any();
            }
        }

        /// <summary>
        /// Both handlers evaluate the visible list, not the list that changed, and each raises only
        /// its own Has... property.
        /// </summary>
        private void AvailableProperties_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            _linkingService.EvaluateLinkability(VisibleProperties);
            OnPropertyChanged(nameof(HasAvailableProperties));
        }

        private void VisibleProperties_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            _linkingService.EvaluateLinkability(VisibleProperties);
            OnPropertyChanged(nameof(HasVisibleProperties));
        }

        /// <summary>
        /// Gets the link objects command.
        /// </summary>
        public ICommand LinkObjectsCommand
        {
            get
            {
                return _linkObjectsCommand ??
                       (_linkObjectsCommand = new RelayCommand<IQuickPropertyEditorQuickProperty>(LinkObjects));
            }
        }

        private void LinkObjects(IQuickPropertyEditorQuickProperty quickPropertyViewModel)
        {
            // Linking does not change list membership, so no collection-changed handler fires and
            // linkability has to be evaluated again here.
            _linkingService.LinkObjects(VisibleProperties, quickPropertyViewModel);
            _linkingService.EvaluateLinkability(VisibleProperties);
        }

        /// <summary>
        /// Gets the unlink objects command.
        /// </summary>
        public ICommand UnlinkObjectsCommand
        {
            get
            {
                return _unlinkObjectsCommand ??
                       (_unlinkObjectsCommand = new RelayCommand<IQuickPropertyEditorQuickProperty>(UnlinkObjects));
            }
        }

        private void UnlinkObjects(IQuickPropertyEditorQuickProperty quickPropertyViewModel)
        {
            // As with linking, no collection change happens here, so the explicit re-evaluation is
            // what updates the linkability of the remaining visible items.
            _linkingService.UnlinkObjects(VisibleProperties, quickPropertyViewModel);
            _linkingService.EvaluateLinkability(VisibleProperties);
        }

        /// <summary>
        /// Show help.
        /// </summary>
        protected override void ShowHelp()
        {
            // Opens the properties panel help topic through the URL launcher gate.
            _urlLauncherGate.LaunchOnlineHelp(HelpTopics.PropertiesPanelHelpPage);
        }
    }
}
