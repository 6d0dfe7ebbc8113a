/*
 * Backs the spotlight effect panel. Color, opacity, focus and brightness are sent to
 * IPropertiesPanel as scaled doubles through an EffectParameter setter. Ease-in and ease-out are
 * sent as plain values under the effect name "Spotlight". The color is split into four channels,
 * each divided by 255; opacity and focus are divided by 100, and brightness by 10. The four
 * parameter revert flags are stored and refreshed from the panel's list in
 * UpdateRevertableProperties, while the two ease flags are computed from the current ease values.
 * UpdateEaseInOutProperties writes the backing fields directly, so incoming easing is shown
 * without being echoed back to the panel.
 */
using InteropDependencies.Effects;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using Prism.Commands;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Interfaces;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.ViewModel;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.VisualEffects;

public class SpotlightViewModel : BindableBase, ISpotlightViewModel, Effects.ISupportEaseViewModel, IControlCommandCombinerProvider
{
    private readonly IPropertiesPanel _propertiesPanel;
    private readonly IGetPropertySetterProvider _propertySetterProvider;

    public ITimelineSelectionState TimelineSelectionState { get; }
    public IPresetableEffectViewModel PresetableEffectViewModel { get; }
    public Effects.IEffectModifier EffectModifier { get; }
    public Effects.IBypassableEffectViewModel BypassableEffectViewModel { get; }
    public IPropertiesExpander PropertiesExpander { get; }
    public IControlCommandCombiner ControlCommandCombiner { get; }
    public Theming.Colors.IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }

    /// <summary>
    /// Every injected dependency is null-checked and throws ArgumentNullException on null.
    /// BypassableEffectViewModel is built only after _propertiesPanel is assigned, and it gets its
    /// effect definition from the expression-bodied EffectDef. Each instance gets its own
    /// PropertiesExpander.
    /// </summary>
    public SpotlightViewModel(
        ITimelineSelectionState timelineSelectionState,
        IPropertiesPanel propertiesPanel,
        IGetPropertySetterProvider propertySetterProvider,
        IControlCommandCombiner controlCommandCombiner,
        Effects.IEffectModifier effectModifier,
        Presets.IPresetableEffectViewModel presetableEffectViewmodel,
        Theming.Colors.IThemeColorPaletteFactory themeColorPaletteFactory)
    {
        TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
        _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
        _propertySetterProvider = propertySetterProvider ?? throw new ArgumentNullException(nameof(propertySetterProvider));
        ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
        EffectModifier = effectModifier ?? throw new ArgumentNullException(nameof(effectModifier));
        PresetableEffectViewModel = presetableEffectViewmodel ?? throw new ArgumentNullException(nameof(presetableEffectViewmodel));
        BypassableEffectViewModel = new Effects.BypassableEffectViewModel(_propertiesPanel, EffectDef);
        ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
        PropertiesExpander = new ViewModel.PropertiesExpander();
    }

    public EffectDef EffectDef => EffectCollections.SpotlightDef;

    /// <summary>
    /// Defaults to opaque white, so the first SpotlightColorValues call before any assignment
    /// yields 1.0 for every channel.
    /// </summary>
    private Color _spotlightColor = Colors.White;

    public Color Spotlight_Color
    {
        get => _spotlightColor;
        set
        {
            // All four channels are sent together in one ChangeEffectDoublePropertyValues call
            // whenever any one of them changes.
            if(SetProperty(ref _spotlightColor, value))
            {
                _propertiesPanel.ChangeEffectDoublePropertyValues(SpotlightColorValues(), _propertySetterProvider.GetPropertySetter(PropertyCategory.EffectParameter));
                this.RaisePropertyChanged(nameof(IsColorRevertable));
            }
        }
    }

    /// <summary>
    /// Returns a new list on each call, in R, G, B, A order. Revert-all, revert-color and the color
    /// revertable check all use this list.
    /// </summary>
    public List<PropertyType> SpotlightColorComponents()
    {
        return [PropertyType.SpotlightColorR, PropertyType.SpotlightColorG, PropertyType.SpotlightColorB, PropertyType.SpotlightColorA];
    }

    /// <summary>
    /// Converts each byte channel to a value from 0 to 1 by dividing by 255. For example, R = 128
    /// becomes about 0.502 and A = 255 becomes 1.0. It reads Spotlight_Color, so it always reflects
    /// the current value.
    /// </summary>
    private Dictionary<PropertyType, double> SpotlightColorValues()
    {
        return new()
        {
            {PropertyType.SpotlightColorR, Spotlight_Color.R / 255.0},
            {PropertyType.SpotlightColorG, Spotlight_Color.G / 255.0},
            {PropertyType.SpotlightColorB, Spotlight_Color.B / 255.0},
            {PropertyType.SpotlightColorA, Spotlight_Color.A / 255.0}
        };
    }

    /// <summary>
    /// Used only for display state and never sent to the panel.
    /// </summary>
    private bool _showSpotlightColorSwatch = true;

    public bool ShowSpotlightColorSwatch
    {
        get => _showSpotlightColorSwatch;
        set => SetProperty(ref _showSpotlightColorSwatch, value);
    }

    private double _spotlightOpacity;

    public double Spotlight_Opacity
    {
        get => _spotlightOpacity;
        set
        {
            // The bound value is divided by 100 before it is sent, so 50 goes to the panel as 0.5.
            if(SetProperty(ref _spotlightOpacity, value))
            {
                _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.SpotlightOpacity, value / 100.0, _propertySetterProvider.GetPropertySetter(PropertyCategory.EffectParameter));
                this.RaisePropertyChanged(nameof(IsOpacityRevertable));
            }
        }
    }

    private double _spotlightFocus;

    public double Spotlight_Focus
    {
        get => _spotlightFocus;
        set
        {
            // Uses the same division by 100 as opacity, so a focus of 75 is sent as 0.75.
            if(SetProperty(ref _spotlightFocus, value))
            {
                _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.SpotlightFocus, value / 100.0, _propertySetterProvider.GetPropertySetter(PropertyCategory.EffectParameter));
                this.RaisePropertyChanged(nameof(IsFocusRevertable));
            }
        }
    }

    private double _spotlightBrightness;

    public double Spotlight_Brightness
    {
        get => _spotlightBrightness;
        set
        {
            if(SetProperty(ref _spotlightBrightness, value))
            {
                // Brightness is divided by 10 rather than 100, so 15 is sent as 1.5.
                _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.SpotlightBrightness, value / 10.0, _propertySetterProvider.GetPropertySetter(PropertyCategory.EffectParameter));
                this.RaisePropertyChanged(nameof(IsBrightnessRevertable));
            }
        }
    }

    private double _easeIn;

    public double EaseIn
    {
        get => _easeIn;
        set
        {
            if (SetProperty(ref _easeIn, value))
            {
                // Easing goes through its own panel call keyed by the effect name, not through a
                // property setter, and the value is sent unscaled.
                _propertiesPanel.ChangeEffectEaseIn("Spotlight", _easeIn);
                this.RaisePropertyChanged(nameof(IsEaseInRevertable));
            }
        }
    }

    /// <summary>
    /// This flag is computed rather than stored, which is why the EaseIn setter raises its change
    /// notification explicitly.
    /// </summary>
    public bool IsEaseInRevertable => !IsAlmostTheSame(EaseIn, 0);

    private double _easeOut;

    public double EaseOut
    {
        get => _easeOut;
        set
        {
            if (SetProperty(ref _easeOut, value))
            {
                _propertiesPanel.ChangeEffectEaseOut("Spotlight", _easeOut);
                this.RaisePropertyChanged(nameof(IsEaseOutRevertable));
            }
        }
    }

    public bool IsEaseOutRevertable => !IsAlmostTheSame(EaseOut, 0);

    /// <summary>
    /// Uses an absolute tolerance of 1e-8. For example, 0.000000005 counts as equal to 0, so an
    /// ease that small is not treated as revertable.
    /// </summary>
    private bool IsAlmostTheSame(double value, double defaultValue)
    {
        return Math.Abs(value - defaultValue) < 0.00000001;
    }

    private bool _isBrightnessRevertable;

    public bool IsBrightnessRevertable
    {
        get => _isBrightnessRevertable;
        set => SetProperty(ref _isBrightnessRevertable, value);
    }

    private bool _isColorRevertable;

    public bool IsColorRevertable
    {
        get => _isColorRevertable;
        set => SetProperty(ref _isColorRevertable, value);
    }

    private bool _isFocusRevertable;

    public bool IsFocusRevertable
    {
        get => _isFocusRevertable;
        set => SetProperty(ref _isFocusRevertable, value);
    }

    private bool _isOpacityRevertable;

    public bool IsOpacityRevertable
    {
        get => _isOpacityRevertable;
        set => SetProperty(ref _isOpacityRevertable, value);
    }

    /// <summary>
    /// The color flag is true if any of the four channels is listed. For example, {SpotlightColorA,
    /// SpotlightFocus} sets the color and focus flags to true, and the brightness and opacity flags
    /// to false.
    /// </summary>
    public void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties)
    {
        IsBrightnessRevertable = revertableProperties.Contains(PropertyType.SpotlightBrightness);
        IsColorRevertable = revertableProperties.Intersect(SpotlightColorComponents()).Any();
        IsFocusRevertable = revertableProperties.Contains(PropertyType.SpotlightFocus);
        IsOpacityRevertable = revertableProperties.Contains(PropertyType.SpotlightOpacity);
    }

    /// <summary>
    /// The fields are set directly, so the values are not sent back to the panel.
    /// </summary>
    public void UpdateEaseInOutProperties(EffectEasingData easingData)
    {
        // Passing the property name makes SetProperty raise the EaseIn change notification while
        // skipping the setter, which is what keeps ChangeEffectEaseIn from running. The revertable
        // notification is raised only when the value actually changed.
        if (SetProperty(ref _easeIn, easingData.EaseInSeconds, nameof(EaseIn)))
            RaisePropertyChanged(nameof(IsEaseInRevertable));
        if (SetProperty(ref _easeOut, easingData.EaseOutSeconds, nameof(EaseOut)))
            RaisePropertyChanged(nameof(IsEaseOutRevertable));
    }

    /// <summary>
    /// Reverts seven properties in one call: opacity, focus and brightness, followed by the four
    /// color channels. Easing is not included and is reverted only by its own commands.
    /// </summary>
    private void RevertAll()
    {
        var revertableProperties = new List<PropertyType>{ PropertyType.SpotlightOpacity,
            PropertyType.SpotlightFocus, PropertyType.SpotlightBrightness }.Concat(SpotlightColorComponents());
        _propertiesPanel.RevertEffect("Spotlight", revertableProperties, _propertySetterProvider.GetRevertPropertySetter());
    }

    private void RevertProperty(PropertyType propertyType)
    {
        _propertiesPanel.RevertPropertyValue(propertyType, _propertySetterProvider.GetRevertPropertySetter());
    }

    /// <summary>
    /// Makes one RevertPropertyValue call per item, each with a fresh revert setter. An empty
    /// sequence makes no calls.
    /// </summary>
    private void RevertProperties(IEnumerable<PropertyType> propertyTypes)
    {
        foreach (var propertyType in propertyTypes)
            _propertiesPanel.RevertPropertyValue(propertyType, _propertySetterProvider.GetRevertPropertySetter());
    }

    private ICommand? _revertAllCommand;

    /// <summary>
    /// Each command is created on first read, cached in its field, and has no can-execute
    /// condition.
    /// </summary>
    public ICommand RevertAllCommand => _revertAllCommand ??= new DelegateCommand(RevertAll);

    private ICommand? _revertOpacityCommand;

    public ICommand RevertOpacityCommand => _revertOpacityCommand ??= new DelegateCommand(() => RevertProperty(PropertyType.SpotlightOpacity));

    private ICommand? _revertColorCommand;

    public ICommand RevertColorCommand => _revertColorCommand ??= new DelegateCommand(() => RevertProperties(SpotlightColorComponents()));

    private ICommand? _revertFocusCommand;

    public ICommand RevertFocusCommand => _revertFocusCommand ??= new DelegateCommand(() => RevertProperty(PropertyType.SpotlightFocus));

    private ICommand? _revertBrightnessCommand;

    public ICommand RevertBrightnessCommand => _revertBrightnessCommand ??= new DelegateCommand(() => RevertProperty(PropertyType.SpotlightBrightness));

    private ICommand? _revertEaseInCommand;

    /// <summary>
    /// Ease reverts are keyed by the effect name "Spotlight" rather than by property types,
    /// mirroring how easing is set.
    /// </summary>
    public ICommand RevertEaseInCommand => _revertEaseInCommand ??= new DelegateCommand(() => _propertiesPanel.RevertEffectEaseIn("Spotlight"));

    private ICommand? _revertEaseOutCommand;

    public ICommand RevertEaseOutCommand => _revertEaseOutCommand ??= new DelegateCommand(() => _propertiesPanel.RevertEffectEaseOut("Spotlight"));

    private ICommand? _changeSpotlightColorCommand;

    public ICommand ChangeSpotlightColorCommand => _changeSpotlightColorCommand ??= new DelegateCommand(ChangeSpotlightColor);

    /// <summary>
    /// Resends the current color channels without changing Spotlight_Color. Unlike the setter, it
    /// sends even when the color is unchanged, then has bindings re-read IsColorRevertable.
    /// </summary>
    private void ChangeSpotlightColor()
    {
        _propertiesPanel.ChangeEffectDoublePropertyValues(SpotlightColorValues(), _propertySetterProvider.GetPropertySetter(PropertyCategory.EffectParameter));
        this.RaisePropertyChanged(nameof(IsColorRevertable));
    }
}
