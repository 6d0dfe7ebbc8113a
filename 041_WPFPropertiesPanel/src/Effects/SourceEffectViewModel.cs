/*
 * Presents the parameters of one source effect as a list of editable dynamic property view models.
 * The constructor builds one view model per property except sourceFileType. Each edit and revert
 * is wired to the properties panel gate, together with the effect's model name, its source file
 * path and a property setter fetched from the provider at that moment. UpdateProperties later
 * pushes new values and revert flags onto those same view models by name. HasRevertibleProperties
 * feeds the revert-all command's CanExecute, so it is raised again after every build or update.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using InteropDependencies.Effects;
using InteropDependencies.Model;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using Prism.Commands;
using Prism.Mvvm;
using Theming.Colors;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFElementsRes.Properties;
using WPFPropertiesPanel.DynamicProperties;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.Effects
{
    public class SourceEffectViewModel : BindableBase
    {
        private readonly IPropertiesPanel _propertiesPanelGate;
        private readonly IControlCommandCombiner _controlCommandCombiner;
        private readonly IGetPropertySetterProvider _propertySetterProvider;
        private readonly IThemeColorPaletteFactory _themeColorPaletteFactory;
        private bool _showSourceName;
        private ICommand _revertEffectPropertiesCommand;

        /// <summary>
        /// Starts as an empty list rather than null; callers replace it through the setter.
        /// </summary>
        public IEnumerable<IPropertyUpdater> PreBuiltPropertyDataContexts { get; set; } = new List<IPropertyUpdater>();

        public SourceEffectDef EffectDef { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IEffectModifier EffectModifier { get; }
        public IPropertiesExpander PropertiesExpander { get; }

        /// <summary>
        /// This class fills it once, from the constructor; UpdateProperties changes the entries'
        /// values and flags but never adds or removes any.
        /// </summary>
        public ObservableCollection<DynamicPropertyViewModel> Properties { get; } = [];

        public SourceEffectViewModel(SourceEffectDef effectDef,
                                     IPropertiesPanel propertiesPanelGate,
                                     ITimelineSelectionState timelineSelectionState,
                                     IControlCommandCombiner controlCommandCombiner,
                                     IEffectModifier effectModifier,
                                     IGetPropertySetterProvider propertySetterProvider,
                                     IThemeColorPaletteFactory themeColorPaletteFactory)
        {
            EffectDef = effectDef ?? throw new System.ArgumentNullException(nameof(effectDef));
            _propertiesPanelGate = propertiesPanelGate ?? throw new System.ArgumentNullException(nameof(propertiesPanelGate));
            TimelineSelectionState = timelineSelectionState ?? throw new System.ArgumentNullException(nameof(timelineSelectionState));
            _controlCommandCombiner = controlCommandCombiner ?? throw new System.ArgumentNullException(nameof(controlCommandCombiner));
            EffectModifier = effectModifier ?? throw new System.ArgumentNullException(nameof(effectModifier));
            _propertySetterProvider = propertySetterProvider ?? throw new System.ArgumentNullException(nameof(propertySetterProvider)); ;
            _themeColorPaletteFactory = themeColorPaletteFactory ?? throw new System.ArgumentNullException(nameof(themeColorPaletteFactory));

            // Each effect view model gets its own expander instance.
            PropertiesExpander = new PropertiesExpander();

            // Runs last, after every field that the change and revert closures read has been
            // assigned.
            CreateProperties(effectDef.Properties);
        }

        private bool IsSourceFileTypeProperty(string propertyName)
        {
            // Null or blank names return false before the comparison; the match ignores case, so
            // SourceFileType and sourcefiletype are both excluded.
            return !string.IsNullOrWhiteSpace(propertyName) && propertyName.Equals("sourceFileType", System.StringComparison.OrdinalIgnoreCase);
        }

        public string DisplayName
        {
            get
            {
                // Without the source name the plain header is used; otherwise the file name
                // without folder or extension fills the format, so clips/intro.mp4 gives intro.
                if (ShowSourceName == false)
                {
                    return Resources.IDS_DynamicProperties_Header;
                }

                return string.Format(Resources.IDS_DynamicProperties_WithSource_Header, Path.GetFileNameWithoutExtension(EffectDef.SourceFilePath));
            }
        }

        public bool ShowSourceName
        {
            get { return _showSourceName; }
            set
            {
                // SetProperty returns false when the value is unchanged, so DisplayName is
                // announced again only on a real change.
                if (SetProperty(ref _showSourceName, value))
                {
                    RaisePropertyChanged(nameof(DisplayName));
                }
            }
        }

        /// <summary>
        /// Computed on every read. Changing one view model's IsRevertible does not notify this
        /// property, so the class raises it itself after building and after each update.
        /// </summary>
        public bool HasRevertibleProperties => Properties.Any(p => p.IsRevertible);

        private void RevertEffectProperties()
        {
            // One gate call reverts every property of the effect using the revert setter; the
            // local view models are not touched here.
            PropertySetter propertySetter = _propertySetterProvider.GetRevertPropertySetter();

            _propertiesPanelGate.RevertAllSourceEffectProperties(EffectDef.ModelName, 
                                                                 EffectDef.SourceFilePath,
                                                                 propertySetter);
        }

        /// <summary>
        /// Built once on first read; ObservesCanExecute ties CanExecute to HasRevertibleProperties
        /// and re-evaluates it whenever that property's change is raised.
        /// </summary>
        public ICommand RevertEffectPropertiesCommand => _revertEffectPropertiesCommand
                                                        ?? (_revertEffectPropertiesCommand = new DelegateCommand(RevertEffectProperties).ObservesCanExecute(() => HasRevertibleProperties));

        private void CreateProperties(IEnumerable<DynamicProperty> newProperties)
        {
            foreach (DynamicProperty property in newProperties)
            {
                if (IsSourceFileTypeProperty(property.Name))
                {
                    //SourceFileType is not shown as a property
                    continue;
                }

                // Each loop pass gets its own property variable, so every closure targets its own
                // definition. That is the same object the view model writes the new value into
                // before it calls the change action. A parameter setter is fetched from the
                // provider on every change rather than cached.
                DynamicPropertyViewModel dynamicPropsViewModel = new DynamicPropertyViewModel(property,
                                                                                              () =>
                                                                                              {  
                                                                                                  //changePropertyAction
                                                                                                  PropertySetter propertySetter = _propertySetterProvider.GetPropertySetter(PropertyCategory.Parameter);

                                                                                                  _propertiesPanelGate.ChangeSourceEffectPropertyValue(EffectDef.ModelName,
                                                                                                                                                       EffectDef.SourceFilePath,
                                                                                                                                                       property, 
                                                                                                                                                       propertySetter);
                                                                                              },
                                                                                              () => 
                                                                                              {
                                                                                                  //revertPropertyAction
                                                                                                  PropertySetter propertySetter = _propertySetterProvider.GetRevertPropertySetter();

                                                                                                  _propertiesPanelGate.RevertSourceEffectPropertyValue(EffectDef.ModelName,
                                                                                                                                                       EffectDef.SourceFilePath,
                                                                                                                                                       property, 
                                                                                                                                                       propertySetter);
                                                                                              },
                                                                                              _controlCommandCombiner,
                                                                                              _themeColorPaletteFactory)
                                                                    { IsRevertible = property.IsRevertible };


                Properties.Add(dynamicPropsViewModel);
            }

            // Raised once after the loop so the revert-all command picks up the initial flags.
            RaisePropertyChanged(nameof(HasRevertibleProperties));
        }

        /// <summary>
        /// Names are matched ignoring case, and the first incoming match wins; incoming names with
        /// no view model, sourceFileType included, are ignored. Because Value goes through the view
        /// model's setter, a view model holding 0.5 that receives 0.8 stores 0.8 and calls
        /// ChangeSourceEffectPropertyValue, while receiving 0.5 again does nothing.
        /// </summary>
        public void UpdateProperties(IEnumerable<DynamicProperty> properties)
        {
            foreach (DynamicPropertyViewModel property in Properties)
            {
                IEnumerable<DynamicProperty> incomingProperties = properties.Where(prop => prop.Name.Equals(property.Name, System.StringComparison.OrdinalIgnoreCase));

                if (incomingProperties.Any())
                {
                    DynamicProperty updatedProperty = incomingProperties.First();

                    property.Value = updatedProperty.Value;
                    property.IsRevertible = updatedProperty.IsRevertible;
                }
            }

            // Raised after the loop because any IsRevertible flag may have changed above.
            RaisePropertyChanged(nameof(HasRevertibleProperties));
        }
    }
}
