/*
 * Backs the cursor colour effect section of the properties panel by exposing intensity, a light
 * and a dark colour, and ease-in and ease-out times as bindable properties, where each setter that
 * sees a real change writes the new value to IPropertiesPanel. Values come back in through
 * UpdateProperties, which assigns the same setters and so echoes any changed value to the panel,
 * and through UpdateEasingData, which does not. Each revertible flag raises
 * HasRevertibleProperties, which enables RevertAllCommand, while the single revert commands ask
 * the panel to restore named properties.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using Prism.Mvvm;
using InteropDependencies.Effects;
using InteropDependencies.Model;
using InteropDependencies.Project;
using InteropDependencies.PropertiesPanel;
using Prism.Commands;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Helpers;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.ViewModel;
using System;
using Theming.Colors;

namespace WPFPropertiesPanel.CursorColor
{
    public class CursorColorViewModel : BindableBase, ICursorColorViewModel, IControlCommandCombinerProvider
    {
        /// <summary>
        /// Property keys are shared by the writes to the panel and the lookups in UpdateProperties,
        /// where they match without regard to case; the light colour uses the color- prefix and the
        /// dark colour the secondColor- prefix, with one key per channel.
        /// </summary>
        private const string IntensityPropertyName = "intensity";
        private const string LightColorAlphaPropertyName = "color-alpha";
        private const string LightColorRedPropertyName = "color-red";
        private const string LightColorBluePropertyName = "color-blue";
        private const string LightColorGreenPropertyName = "color-green";
        private const string DarkColorAlphaPropertyName = "secondColor-alpha";
        private const string DarkColorRedPropertyName = "secondColor-red";
        private const string DarkColorBluePropertyName = "secondColor-blue";
        private const string DarkColorGreenPropertyName = "secondColor-green";

        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _propertySetterProvider;


        public IEffectModifier EffectModifier { get; }
        public ITimelineSelectionState TimelineSelectionState { get; }
        public IPresetableEffectViewModel PresetableEffectViewModel { get; }
        public IControlCommandCombiner ControlCommandCombiner { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }

        public IBypassableEffectViewModel BypassableEffectViewModel { get; }

        public IPropertiesExpander PropertiesExpander { get; }

        public ICommand SwapColorsCommand { get; }
        public ICommand RevertAllCommand { get; }
        public ICommand RevertIntensityCommand { get; }
        public ICommand RevertLightColorCommand { get; }
        public ICommand RevertDarkColorCommand { get; }
        public ICommand RevertEaseInCommand { get; }
        public ICommand RevertEaseOutCommand { get; }


        /// <summary>
        /// Backing fields hold display values, with intensity as a percentage and the colours as
        /// WPF colours, while the panel receives fractions.
        /// </summary>
        private double _intensity;
        private bool _isIntensityRevertible;
        private bool _isLightColorRevertible;
        private bool _isDarkColorRevertible;
        private double _easeIn;
        private bool _isEaseInRevertible;
        private double _easeOut;
        private bool _isEaseOutRevertible;

        /// <summary>
        /// Both colours start black and stay black until an update supplies all four channels of
        /// that colour.
        /// </summary>
        private Color _lightColor = Colors.Black;
        /// <summary>
        /// Swatches start visible, and UpdateProperties hides one when any of its channels is
        /// indeterminate.
        /// </summary>
        private bool _shouldShowLightColorSwatch = true;

        private Color _darkColor = Colors.Black;
        private bool _shouldShowDarkColorSwatch = true;

        public CursorColorViewModel(IEffectModifier effectModifier, ITimelineSelectionState timelineSelectionState,
            IPresetableEffectViewModel presetableEffectViewModel, IControlCommandCombiner controlCommandCombiner,
            IThemeColorPaletteFactory themeColorPaletteFactory, IPropertiesPanel propertiesPanel,
            IGetPropertySetterProvider propertySetterProvider)
        {
            // Every dependency is required: a null argument throws ArgumentNullException before
            // any command is created.
            EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            PresetableEffectViewModel = presetableEffectViewModel ?? throw new ArgumentNullException(nameof(presetableEffectViewModel));
            ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _propertySetterProvider = propertySetterProvider ?? throw new ArgumentNullException(nameof(propertySetterProvider));

            // EffectDef reads no instance state, so it is ready here even though the constructor
            // has not finished.
            BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
            PropertiesExpander = new PropertiesExpander();

            SwapColorsCommand = new DelegateCommand(SwapColors);
            // Prism re-queries CanExecute whenever HasRevertibleProperties is raised, which each
            // revertible-flag setter does on change, so the button follows the flags.
            RevertAllCommand = new DelegateCommand(RevertAll).ObservesCanExecute(() => HasRevertibleProperties);
            RevertIntensityCommand = new DelegateCommand(() => { RevertProperty(IntensityPropertyName); });
            // A colour is reverted as its four channel keys in one call, so its channels are not
            // restored one by one.
            RevertLightColorCommand = new DelegateCommand(() => { RevertProperties(LightColorPropertyNames()); });
            RevertDarkColorCommand = new DelegateCommand(() => { RevertProperties(DarkColorPropertyNames()); });
            RevertEaseInCommand = new DelegateCommand(RevertEaseIn);
            RevertEaseOutCommand = new DelegateCommand(RevertEaseOut);
        }

        /// <summary>
        /// The model name addresses the effect in every property write and revert here, while the
        /// easing edits pass a literal name instead.
        /// </summary>
        public EffectDef EffectDef => EffectCollections.CursorColorDef;

        public double Intensity
        {
            get => _intensity;
            set
            {
                // SetProperty returns false for an equal value, so repeating the current intensity
                // sends nothing to the panel.
                if (SetProperty(ref _intensity, value))
                {
                    // The panel stores intensity as a fraction, so a value of 75 is written as
                    // 0.75, and UpdateProperties multiplies by 100 on the way back.
                    _propertiesPanel.ChangeEffectPropertyValue(EffectDef.ModelName, IntensityPropertyName,
                        value / 100.0, _propertySetterProvider.GetPropertySetter(PropertyCategory.EffectProperty));
                }
            }
        }

        /// <summary>
        /// Fed by UpdateProperties from the panel's IsRevertible, it raises HasRevertibleProperties
        /// on change and sends nothing to the panel.
        /// </summary>
        public bool IsIntensityRevertible
        {
            get => _isIntensityRevertible;
            set
            {
                if (SetProperty(ref _isIntensityRevertible, value))
                {
                    RaisePropertyChanged(nameof(HasRevertibleProperties));
                }
            }
        }

        public Color LightColor
        {
            get => _lightColor;
            set
            {
                if (SetProperty(ref _lightColor, value))
                {
                    // Each byte channel is scaled to 0..1, so R = 255 becomes 1.0 and R = 51
                    // becomes 0.2.
                    var properties = new Dictionary<string, double>
                    {
                        { LightColorRedPropertyName, value.R / 255.0 },
                        { LightColorGreenPropertyName, value.G / 255.0 },
                        { LightColorBluePropertyName, value.B / 255.0 },
                        { LightColorAlphaPropertyName, value.A / 255.0 },
                    };
                    // All four channels are sent together in a single call rather than one call
                    // per channel.
                    _propertiesPanel.ChangeEffectPropertyValues(EffectDef.ModelName, properties,
                        _propertySetterProvider.GetPropertySetter(PropertyCategory.EffectProperty));
                }
            }
        }

        /// <summary>
        /// Only records the flag for the view and sends nothing to the panel.
        /// </summary>
        public bool ShouldShowLightColorSwatch
        {
            get => _shouldShowLightColorSwatch;
            set => SetProperty(ref _shouldShowLightColorSwatch, value);
        }

        public bool IsLightColorRevertible
        {
            get => _isLightColorRevertible;
            set
            {
                if (SetProperty(ref _isLightColorRevertible, value))
                {
                    RaisePropertyChanged(nameof(HasRevertibleProperties));
                }
            }
        }

        public Color DarkColor
        {
            get => _darkColor;
            set
            {
                if (SetProperty(ref _darkColor, value))
                {
                    // Same scaling as LightColor, written to the secondColor keys.
                    var properties = new Dictionary<string, double>
                    {
                        { DarkColorRedPropertyName, value.R / 255.0 },
                        { DarkColorGreenPropertyName, value.G / 255.0 },
                        { DarkColorBluePropertyName, value.B / 255.0 },
                        { DarkColorAlphaPropertyName, value.A / 255.0 },
                    };
                    _propertiesPanel.ChangeEffectPropertyValues(EffectDef.ModelName, properties,
                        _propertySetterProvider.GetPropertySetter(PropertyCategory.EffectProperty));
                }
            }
        }

        public bool ShouldShowDarkColorSwatch
        {
            get => _shouldShowDarkColorSwatch;
            set => SetProperty(ref _shouldShowDarkColorSwatch, value);
        }

        public bool IsDarkColorRevertible
        {
            get => _isDarkColorRevertible;
            set
            {
                if (SetProperty(ref _isDarkColorRevertible, value))
                {
                    RaisePropertyChanged(nameof(HasRevertibleProperties));
                }
            }
        }

        public double EaseIn
        {
            get => _easeIn;
            set
            {
                if (SetProperty(ref _easeIn, value))
                {
                    // Only a changed value reaches the panel, and UpdateEasingData fills the field
                    // without passing through here.
                    _propertiesPanel.ChangeEffectEaseIn("CursorColor", value);
                }
            }
        }

        public bool IsEaseInRevertible
        {
            get => _isEaseInRevertible;
            set
            {
                if (SetProperty(ref _isEaseInRevertible, value))
                {
                    RaisePropertyChanged(nameof(HasRevertibleProperties));
                }
            }
        }

        public double EaseOut
        {
            get => _easeOut;
            set
            {
                if (SetProperty(ref _easeOut, value))
                {
                    // Same rule as EaseIn: only a changed value reaches the panel.
                    _propertiesPanel.ChangeEffectEaseOut("CursorColor", value);
                }
            }
        }

        public bool IsEaseOutRevertible
        {
            get => _isEaseOutRevertible;
            set
            {
                if (SetProperty(ref _isEaseOutRevertible, value))
                {
                    RaisePropertyChanged(nameof(HasRevertibleProperties));
                }
            }
        }

        /// <summary>
        /// Builds one update that puts the dark colour's channels on the light keys and the light
        /// colour's channels on the dark keys, so a black light colour and a white dark colour
        /// become white and black. The colour fields are not assigned here, so LightColor and
        /// DarkColor keep their old values until something such as UpdateProperties sets them.
        /// </summary>
        private void SwapColors()
        {
            var properties = new Dictionary<string, double>
            {
                { LightColorRedPropertyName, _darkColor.R / 255.0 },
                { LightColorGreenPropertyName, _darkColor.G / 255.0 },
                { LightColorBluePropertyName, _darkColor.B / 255.0 },
                { LightColorAlphaPropertyName, _darkColor.A / 255.0 },
                { DarkColorRedPropertyName, _lightColor.R / 255.0 },
                { DarkColorGreenPropertyName, _lightColor.G / 255.0 },
                { DarkColorBluePropertyName, _lightColor.B / 255.0 },
                { DarkColorAlphaPropertyName, _lightColor.A / 255.0 },
            };
            _propertiesPanel.ChangeEffectPropertyValues(EffectDef.ModelName, properties,
                _propertySetterProvider.GetPropertySetter(PropertyCategory.EffectProperty));
        }

        private void RevertEaseIn()
        {
            // Easing reverts use dedicated panel calls rather than the named-property revert used
            // for intensity and colours.
            _propertiesPanel.RevertEffectEaseIn(EffectDef.ModelName);
        }

        private void RevertEaseOut()
        {
            _propertiesPanel.RevertEffectEaseOut(EffectDef.ModelName);
        }

        /// <summary>
        /// A new list is built on each call, and it serves both the colour revert command and the
        /// indeterminate check in UpdateProperties.
        /// </summary>
        private IEnumerable<string> LightColorPropertyNames()
        {
            return new List<string>
            {
                LightColorRedPropertyName,
                LightColorGreenPropertyName,
                LightColorBluePropertyName,
                LightColorAlphaPropertyName,
            };
        }

        private IEnumerable<string> DarkColorPropertyNames()
        {
            return new List<string>
            {
                DarkColorRedPropertyName,
                DarkColorGreenPropertyName,
                DarkColorBluePropertyName,
                DarkColorAlphaPropertyName,
            };
        }

        private void RevertAll()
        {
            // Asks the panel to revert every property of the effect, using the revert setter
            // rather than the effect-property setter used for edits.
            _propertiesPanel.RevertAllEffectProperties(EffectDef.ModelName,
                _propertySetterProvider.GetRevertPropertySetter());
        }

        private void RevertProperty(string propertyName)
        {
            // Every key reverted here is passed with the type name double, which matches intensity
            // and the colour channels, since all of them are written as doubles.
            _propertiesPanel.RevertEffectPropertyValue(EffectDef.ModelName, propertyName, "double",
                _propertySetterProvider.GetRevertPropertySetter());
        }

        private void RevertProperties(IEnumerable<string> propertyNames)
        {
            _propertiesPanel.RevertEffectPropertyValues(EffectDef.ModelName, propertyNames, "double",
                _propertySetterProvider.GetRevertPropertySetter());
        }

        /// <summary>
        /// True when any of the five flags is set; it has no backing field, so each flag setter
        /// raises its change.
        /// </summary>
        public bool HasRevertibleProperties =>
            IsLightColorRevertible ||
            IsDarkColorRevertible ||
            IsIntensityRevertible ||
            IsEaseInRevertible ||
            IsEaseOutRevertible;

        /// <summary>
        /// Applies panel values to the bound properties, and a property missing from the list
        /// leaves its value and flag as they were.
        /// </summary>
        public void UpdateProperties(IEnumerable<DynamicProperty> properties)
        {
            // The name match ignores case and takes the first hit, so a later duplicate in the
            // list is ignored, and the whole list is scanned again on every lookup.
            DynamicProperty Find(string propertyName)
            {
                return properties.FirstOrDefault(p =>
                    p.Name.Equals(propertyName, StringComparison.OrdinalIgnoreCase));
            }

            var intensity = Find(IntensityPropertyName);
            if (intensity != null)
            {
                // Value must be a boxed double for this unboxing cast to succeed; a stored 0.75
                // shows as 75, and if that differs from the current value the setter writes it
                // back to the panel.
                Intensity = (double)intensity.Value * 100.0;
                IsIntensityRevertible = intensity.IsRevertible;
            }

            var colorAlpha = Find(LightColorAlphaPropertyName);
            var colorRed = Find(LightColorRedPropertyName);
            var colorGreen = Find(LightColorGreenPropertyName);
            var colorBlue = Find(LightColorBluePropertyName);
            // A colour is rebuilt only when all four channels are present, and if any is missing
            // the colour and its revertible flag keep their previous values.
            if (colorAlpha != null && colorRed != null && colorGreen != null && colorBlue != null)
            {
                LightColor = DoublesToColorConverter.FromARGB(
                    (double)colorAlpha.Value,
                    (double)colorRed.Value,
                    (double)colorGreen.Value,
                    (double)colorBlue.Value);
                // One revertible channel is enough to mark the whole colour revertible.
                IsLightColorRevertible = colorAlpha.IsRevertible
                    || colorRed.IsRevertible
                    || colorGreen.IsRevertible
                    || colorBlue.IsRevertible;
            }

            // A light colour channel absent from the list does not count as indeterminate.
            ShouldShowLightColorSwatch = !LightColorPropertyNames().Any(lcpn => Find(lcpn)?.IsIndeterminate == true);

            var darkColorAlpha = Find(DarkColorAlphaPropertyName);
            var darkColorRed = Find(DarkColorRedPropertyName);
            var darkColorGreen = Find(DarkColorGreenPropertyName);
            var darkColorBlue = Find(DarkColorBluePropertyName);
            // The dark colour follows the same all-or-nothing rule.
            if (darkColorAlpha != null && darkColorRed != null && darkColorGreen != null && darkColorBlue != null)
            {
                DarkColor = DoublesToColorConverter.FromARGB(
                    (double)darkColorAlpha.Value,
                    (double)darkColorRed.Value,
                    (double)darkColorGreen.Value,
                    (double)darkColorBlue.Value);
                IsDarkColorRevertible = darkColorAlpha.IsRevertible
                    || darkColorRed.IsRevertible
                    || darkColorGreen.IsRevertible
                    || darkColorBlue.IsRevertible;
            }

            // Likewise, an absent dark colour channel does not count as indeterminate.
            ShouldShowDarkColorSwatch = !DarkColorPropertyNames().Any(dcpn => Find(dcpn)?.IsIndeterminate == true);
        }

        /// <summary>
        /// Easing times are in seconds; values are set before the flags, and each is raised only
        /// when it changes. The values are stored in the fields directly, so they are not pushed
        /// back to the panel.
        /// </summary>
        public void UpdateEasingData(EffectEasingData effectEasingData)
        {
            SetProperty(ref _easeIn, effectEasingData.EaseInSeconds, nameof(EaseIn));
            SetProperty(ref _easeOut, effectEasingData.EaseOutSeconds, nameof(EaseOut));
            // The flags go through their setters so that HasRevertibleProperties is raised when
            // either one changes.
            IsEaseInRevertible = effectEasingData.IsEaseInRevertible;
            IsEaseOutRevertible = effectEasingData.IsEaseOutRevertible;
        }
    }
}
