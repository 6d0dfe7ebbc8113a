/*
 * Shows a border effect's settings (color, thickness, an integer-backed flag and ease in/out
 * times) as bindable properties for the properties panel, and sends user edits back through
 * IPropertiesPanel under EffectDef.ModelName. Values come in through UpdateProperties and
 * UpdateEasingData. Each public setter forwards a value to the panel only when SetProperty reports
 * a real change. Each revertable flag feeds HasRevertableProperties, which gates RevertAllCommand.
 * The per-property revert commands ask the panel to restore defaults using a revert setter from
 * the provider.
 */
using InteropDependencies.Effects;
using InteropDependencies.Model;
using InteropDependencies.Project;
using InteropDependencies.PropertiesPanel;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using Theming.Colors;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Helpers;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.VisualEffects
{
    public class BorderViewModel : BindableBase, IBorderViewModel, IControlCommandCombinerProvider
    {
        /// <summary>
        /// Effect-model property names, matched case-insensitively in UpdateProperties and used as
        /// keys when writing values back.
        /// </summary>
        private const string ColorAlphaPropertyName = "color-alpha";
        private const string ColorRedPropertyName = "color-red";
        private const string ColorBluePropertyName = "color-blue";
        private const string ColorGreenPropertyName = "color-green";
        private const string WidthPropertyName = "width";
        /// <summary>
        /// The UseAlpha flag is stored under the "type" property name as an integer.
        /// </summary>
        private const string UseAlphaPropertyName = "type";

        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        public IControlCommandCombiner ControlCommandCombiner { get; }

        public ITimelineSelectionState TimelineSelectionState { get; }
        
        public IEffectModifier EffectModifier { get; }

        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }

        public IBypassableEffectViewModel BypassableEffectViewModel { get; }

        public IPropertiesExpander PropertiesExpander { get; }
        
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }

        public ICommand RevertAllCommand { get; }

        public ICommand RevertBorderThicknessCommand { get; }

        public ICommand RevertBorderColorCommand { get; }

        public ICommand RevertUseAlphaCommand { get; }

        public ICommand RevertEaseInCommand { get; }

        public ICommand RevertEaseOutCommand { get; }

        /// <summary>
        /// Stays black until UpdateProperties receives all four color components.
        /// </summary>
        private Color _borderColor = Colors.Black;
        private bool _borderColorRevertable;
        private double _borderThickness;
        private bool _borderThicknessRevertable;
        /// <summary>
        /// Null stands for an indeterminate value across the selection.
        /// </summary>
        private bool? _useAlpha;
        private bool _useAlphaRevertable;
        private double _easeIn;
        private bool _isEaseInRevertable;
        private double _easeOut;
        private bool _isEaseOutRevertable;
        /// <summary>
        /// Starts true; UpdateProperties sets it false when any color component is indeterminate.
        /// </summary>
        private bool _showBorderColorSwatch = true;

        public BorderViewModel(
            ITimelineSelectionState timelineSelectionState,
            IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider getPropertySetter,
            IControlCommandCombiner controlCommandCombiner,
            IEffectModifier effectModifier,
            IThemeColorPaletteFactory themeColorPaletteFactory,
            IPresetableEffectViewModel presetableEffectViewModel)
        {
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetter ?? throw new ArgumentNullException(nameof(getPropertySetter));
            ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));

            // Built here rather than injected; EffectDef is expression-bodied, so it is already
            // available inside the constructor.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();

            // ObservesCanExecute re-queries CanExecute whenever HasRevertableProperties raises
            // PropertyChanged, which each revertable setter does when its flag changes.
            RevertAllCommand = new DelegateCommand(RevertAll).ObservesCanExecute(() => HasRevertableProperties);
            RevertBorderThicknessCommand = new DelegateCommand(() => RevertProperty(WidthPropertyName, "double"));
            // All four color channels are reverted together in one panel call.
            RevertBorderColorCommand = new DelegateCommand(() => RevertProperties(ColorPropertyNames(), "double"));
            // Reverted as "int" because the flag is written as 0 or 1.
            RevertUseAlphaCommand = new DelegateCommand(() => RevertProperty(UseAlphaPropertyName, "int"));
            RevertEaseInCommand = new DelegateCommand(RevertEaseIn);
            RevertEaseOutCommand = new DelegateCommand(RevertEaseOut);
        }

        public EffectDef EffectDef => EffectCollections.BorderDef;

        public Color BorderColor
        {
            get => _borderColor;
            set
            {
                // SetProperty returns false when the color is unchanged, so repeated assignments
                // send nothing to the panel.
                if (SetProperty(ref _borderColor, value))
                {
                    // Byte channels are scaled to 0..1, e.g. R=128 becomes 128/255.0 ≈ 0.502 and
                    // A=255 becomes 1.0.
                    var colorDict = new Dictionary<string, double>
                    {
                        { ColorRedPropertyName, value.R / 255.0 },
                        { ColorGreenPropertyName, value.G / 255.0 },
                        { ColorBluePropertyName, value.B / 255.0 },
                        { ColorAlphaPropertyName, value.A / 255.0 }
                    };

                    // All four channels go to the panel in a single call.
                    _propertiesPanel.ChangeEffectPropertyValues(EffectDef.ModelName, colorDict, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Color));
                }
            }
        }

        public bool ShowBorderColorSwatch
        {
            get => _showBorderColorSwatch;
            set => SetProperty(ref _showBorderColorSwatch, value);
        }

        /// <summary>
        /// Like the other revertable flags, this raises HasRevertableProperties only when its own
        /// value actually changes.
        /// </summary>
        public bool BorderColorRevertable
        {
            get => _borderColorRevertable;
            set
            {
                if (SetProperty(ref _borderColorRevertable, value))
                    RaisePropertyChanged(nameof(HasRevertableProperties));
            }
        }

        public double BorderThickness
        {
            get => _borderThickness;
            set
            {
                if (SetProperty(ref _borderThickness, value))
                {
                    // Thickness is sent as a single named value, unlike the color, which is sent
                    // as a dictionary.
                    _propertiesPanel.ChangeEffectPropertyValue(EffectDef.ModelName, WidthPropertyName, value, _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Color));
                }
            }
        }

        public bool BorderThicknessRevertable
        {
            get => _borderThicknessRevertable;
            set
            {
                if (SetProperty(ref _borderThicknessRevertable, value))
                    RaisePropertyChanged(nameof(HasRevertableProperties));
            }
        }

        public bool? UseAlpha
        {
            get => _useAlpha;
            set
            {
                // When a value is present, true is written as 1 and false as 0. UpdateProperties
                // reads any positive integer back as true.
                if (SetProperty(ref _useAlpha, value) && value.HasValue)
                {
                    // A null value (mixed selection) is only shown; nothing is written.
                    _propertiesPanel.ChangeEffectPropertyValue(EffectDef.ModelName, UseAlphaPropertyName, value.HasValue && value.Value ? 1 : 0);
                }
            }
        }

        public bool UseAlphaRevertable
        {
            get => _useAlphaRevertable;
            set
            {
                if (SetProperty(ref _useAlphaRevertable, value))
                    RaisePropertyChanged(nameof(HasRevertableProperties));
            }
        }

        /// <summary>
        /// Builds a new sequence on each call, in red, green, blue, alpha order. Both the color
        /// revert command and the swatch check use it.
        /// </summary>
        private IEnumerable<string> ColorPropertyNames()
        {
            return [ColorRedPropertyName, ColorGreenPropertyName, ColorBluePropertyName, ColorAlphaPropertyName];
        }

        public double EaseIn
        {
            get => _easeIn;
            set
            {
                // Easing is sent under the literal name "Border" instead of EffectDef.ModelName.
                if (SetProperty(ref _easeIn, value))
                    _propertiesPanel.ChangeEffectEaseIn("Border", value);
            }
        }

        public bool IsEaseInRevertable
        {
            get => _isEaseInRevertable;
            set
            {
                if (SetProperty(ref _isEaseInRevertable, value))
                    RaisePropertyChanged(nameof(HasRevertableProperties));
            }
        }

        public double EaseOut
        {
            get => _easeOut;
            set
            {
                if (SetProperty(ref _easeOut, value))
                    _propertiesPanel.ChangeEffectEaseOut("Border", value);
            }
        }

        public bool IsEaseOutRevertable
        {
            get => _isEaseOutRevertable;
            set
            {
                if (SetProperty(ref _isEaseOutRevertable, value))
                    RaisePropertyChanged(nameof(HasRevertableProperties));
            }
        }

        private void RevertAll()
        {
            // Restores every property of this effect in one call, not only the ones shown here.
            _propertiesPanel.RevertAllEffectProperties(EffectDef.ModelName, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private void RevertProperty(string propertyName, string propertyType)
        {
            _propertiesPanel.RevertEffectPropertyValue(EffectDef.ModelName, propertyName, propertyType, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private void RevertProperties(IEnumerable<string> propertyNames, string propertyType)
        {
            _propertiesPanel.RevertEffectPropertyValues(EffectDef.ModelName, propertyNames, propertyType, _getPropertySetterProvider.GetRevertPropertySetter());
        }

        private void RevertEaseIn()
        {
            _propertiesPanel.RevertEffectEaseIn(EffectDef.ModelName);
        }

        private void RevertEaseOut()
        {
            _propertiesPanel.RevertEffectEaseOut(EffectDef.ModelName);
        }

        /// <summary>
        /// Has no backing field and is recomputed on each read. Change notifications for it come
        /// only from the revertable setters.
        /// </summary>
        public bool HasRevertableProperties => BorderColorRevertable
                    || BorderThicknessRevertable
                    || UseAlphaRevertable
                    || IsEaseInRevertable
                    || IsEaseOutRevertable;

        /// <summary>
        /// Applies the selection's current values. A property missing from the input leaves the
        /// matching view-model value as it was. Because values are assigned through the public
        /// setters, any value that differs is also written back to the panel.
        /// </summary>
        public void UpdateProperties(IEnumerable<DynamicProperty> properties)
        {
            // Case-insensitive lookup that returns the first match, so a duplicated name resolves
            // to its first entry, and an absent name returns null.
            DynamicProperty? GetPropertyFromName(string propertyName) => properties.FirstOrDefault(p=>p.Name.Equals(propertyName, StringComparison.OrdinalIgnoreCase));

            var width = GetPropertyFromName(WidthPropertyName);
            if (width != null)
            {
                // Value is cast directly to double. The thickness is set before its revertable
                // flag.
                BorderThickness = (double)width.Value;
                BorderThicknessRevertable = width.IsRevertible;
            }

            var useAlpha = GetPropertyFromName(UseAlphaPropertyName);
            if (useAlpha != null)
            {
                // Indeterminate becomes null. Otherwise, e.g. 2 becomes true and 0 becomes false.
                UseAlpha = useAlpha.IsIndeterminate ? null : ((int)useAlpha.Value > 0);
                UseAlphaRevertable = useAlpha.IsRevertible;
            }

            var colorAlpha = GetPropertyFromName(ColorAlphaPropertyName);
            var colorRed = GetPropertyFromName(ColorRedPropertyName);
            var colorGreen = GetPropertyFromName(ColorGreenPropertyName);
            var colorBlue = GetPropertyFromName(ColorBluePropertyName);

            // The color is updated only when all four components are present. A partial set keeps
            // the previous color and revertable state.
            if (colorAlpha != null && colorRed != null && colorGreen != null && colorBlue != null)
            {
                // Arguments are in alpha, red, green, blue order, which differs from the
                // dictionary order in the BorderColor setter.
                BorderColor = DoublesToColorConverter.FromARGB((double)colorAlpha.Value, (double)colorRed.Value, (double)colorGreen.Value, (double)colorBlue.Value);
                // The color counts as revertable if any single channel is.
                BorderColorRevertable = colorAlpha.IsRevertible || colorRed.IsRevertible || colorGreen.IsRevertible || colorBlue.IsRevertible;
            }

            // Disable the swatch if any of the color components are indeterminate.
            ShowBorderColorSwatch = !ColorPropertyNames().Any(colorPropertyName=> GetPropertyFromName(colorPropertyName)?.IsIndeterminate == true);
        }

        /// <summary>
        /// Ease times are in seconds. The revertable flags are set after the values, and each flag
        /// raises HasRevertableProperties when it changes. The values are stored in the fields
        /// directly, so they are not pushed back to the panel.
        /// </summary>
        public void UpdateEasingData(EffectEasingData effectEasingData)
        {
            // The overload with a property name raises PropertyChanged for EaseIn, so bindings
            // refresh without running the EaseIn setter.
            SetProperty(ref _easeIn, effectEasingData.EaseInSeconds, nameof(EaseIn));
            SetProperty(ref _easeOut, effectEasingData.EaseOutSeconds, nameof(EaseOut));
            IsEaseInRevertable = effectEasingData.IsEaseInRevertible;
            IsEaseOutRevertable = effectEasingData.IsEaseOutRevertible;
        }
    }
}
