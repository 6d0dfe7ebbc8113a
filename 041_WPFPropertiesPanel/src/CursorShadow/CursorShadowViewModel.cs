/*
 * View model for the cursor shadow effect's settings. Data moves in two directions.
 * UpdateProperties reads the panel's DynamicProperty list, converts each value to display units
 * and assigns it through the public setters. Each setter that sees a changed value sends it back
 * in model units through IPropertiesPanel with the LocalEffect property setter. The revertible
 * flags feed HasRevertibleProperties, which controls whether RevertAllCommand can execute. Ease
 * values arrive separately through UpdateEasingData.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using InteropDependencies.Effects;
using InteropDependencies.Model;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using Prism.Commands;
using Prism.Events;
using Prism.Mvvm;
using Theming.Colors;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Effects;
using WPFCommonFiles.Events;
using WPFCommonFiles.Interfaces;
using WPFPropertiesPanel.Effects;
using WPFPropertiesPanel.Helpers;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.ViewModel;

namespace WPFPropertiesPanel.CursorShadow;

public class CursorShadowViewModel : BindableBase, ICursorShadowViewModel, IControlCommandCombinerProvider
{
    /// <summary>
    /// These names are matched case-insensitively when properties are read, and they are sent
    /// unchanged when values are written.
    /// </summary>
    const string AnglePropertyName = "angle";
    const string OffsetPropertyName = "offset";
    const string BlurPropertyName = "blur";
    const string OpacityPropertyName = "opacity";
    const string ColorAlphaPropertyName = "color-alpha";
    const string ColorRedPropertyName = "color-red";
    const string ColorBluePropertyName = "color-blue";
    const string ColorGreenPropertyName = "color-green";

    private readonly IPropertiesPanel _propertiesPanel;
    private readonly IGetPropertySetterProvider _propertySetterProvider;

    /// <summary>
    /// The backing fields hold display units: angle in degrees and opacity in percent. The panel
    /// receives radians and a 0–1 fraction instead.
    /// </summary>
    private double _angle;
    private bool _isAngleRevertible;
    private double _offset;
    private bool _isOffsetRevertible;
    private double _opacity;
    private bool _isOpacityRevertible;
    private double _blur;
    private bool _isBlurRevertible;
    /// <summary>
    /// The color stays black until UpdateProperties has received all four color channels.
    /// </summary>
    private Color _color = Colors.Black;
    private bool _shouldShowColorSwatch = true;
    private bool _isColorRevertible;

    private double _easeIn;
    private bool _isEaseInRevertible;
    private double _easeOut;
    private bool _isEaseOutRevertible;

    public IEffectModifier EffectModifier { get; }
    public ITimelineSelectionState TimelineSelectionState { get; }
    public IPresetableEffectViewModel PresetableEffectViewModel { get; }
    public IControlCommandCombiner ControlCommandCombiner { get; }
    public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
    public IBypassableEffectViewModel BypassableEffectViewModel { get; }
    public IPropertiesExpander PropertiesExpander { get; }
    public ICommand RevertAllCommand { get; }
    public ICommand RevertAngleCommand { get; }
    public ICommand RevertOffsetCommand { get; }
    public ICommand RevertOpacityCommand { get; }
    public ICommand RevertBlurCommand { get; }
    public ICommand RevertColorCommand { get; }
    public ICommand RevertEaseInCommand { get; }
    public ICommand RevertEaseOutCommand { get; }

    public CursorShadowViewModel(IEffectModifier effectModifier, ITimelineSelectionState timelineSelectionState,
        IPresetableEffectViewModel presetableEffectViewModel, IControlCommandCombiner controlCommandCombiner, IThemeColorPaletteFactory themeColorPaletteFactory,
        IPropertiesPanel propertiesPanel, IGetPropertySetterProvider propertySetterProvider)
    {
        EffectModifier = effectModifier ?? throw new System.ArgumentNullException(nameof(effectModifier));
        TimelineSelectionState = timelineSelectionState ?? throw new System.ArgumentNullException(nameof(timelineSelectionState));
        PresetableEffectViewModel = presetableEffectViewModel ?? throw new System.ArgumentNullException(nameof(presetableEffectViewModel));
        ControlCommandCombiner = controlCommandCombiner ?? throw new System.ArgumentNullException(nameof(controlCommandCombiner));
        ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new System.ArgumentNullException(nameof(themeColorPaletteFactory));
        _propertiesPanel = propertiesPanel ?? throw new System.ArgumentNullException(nameof(propertiesPanel));
        _propertySetterProvider = propertySetterProvider ?? throw new System.ArgumentNullException(nameof(propertySetterProvider));
        // EffectDef is usable here because it reads a static definition and does not depend on
        // constructor state.
        BypassableEffectViewModel = new BypassableEffectViewModel(_propertiesPanel, EffectDef);
        PropertiesExpander = new PropertiesExpander();

        // ObservesCanExecute re-checks CanExecute whenever PropertyChanged is raised for
        // HasRevertibleProperties, which is why every revertible-flag setter raises it.
        RevertAllCommand = new DelegateCommand(RevertAll)
            .ObservesCanExecute(() => HasRevertibleProperties);
        RevertAngleCommand = new DelegateCommand(() => RevertProperty(AnglePropertyName));
        RevertOffsetCommand = new DelegateCommand(() => RevertProperty(OffsetPropertyName));
        RevertOpacityCommand = new DelegateCommand(() => RevertProperty(OpacityPropertyName));
        RevertBlurCommand = new DelegateCommand(() => RevertProperty(BlurPropertyName));
        // In the model, the color is four separate channel properties, so a single revert call
        // covers all four.
        RevertColorCommand = new DelegateCommand(() => RevertProperties(ColorPropertyNames()));
        // Ease values are reverted through their own panel methods, not through
        // RevertEffectPropertyValue.
        RevertEaseInCommand = new DelegateCommand(RevertEaseIn);
        RevertEaseOutCommand = new DelegateCommand(RevertEaseOut);
    }

    public EffectDef EffectDef => EffectCollections.CursorShadowDef;

    public double Angle
    {
        get => _angle;
        set
        {
            if (SetProperty(ref _angle, value))
            {
                // SetProperty returns false for an unchanged value, so nothing is sent in that
                // case. For example, 45 degrees is sent as 45 × π/180 ≈ 0.785 radians.
                _propertiesPanel.ChangeEffectPropertyValue(EffectDef.ModelName, AnglePropertyName, value * (Math.PI / 180.0), _propertySetterProvider.GetPropertySetter(PropertyCategory.LocalEffect));
            }
        }
    }

    public bool IsAngleRevertible
    {
        get => _isAngleRevertible;
        set
        {
            if (SetProperty(ref _isAngleRevertible, value))
            {
                RaisePropertyChanged(nameof(HasRevertibleProperties));
            }
        }
    }

    public double Offset
    {
        get => _offset;
        set
        {
            if (SetProperty(ref _offset, value))
            {
                _propertiesPanel.ChangeEffectPropertyValue(EffectDef.ModelName, OffsetPropertyName, value, _propertySetterProvider.GetPropertySetter(PropertyCategory.LocalEffect));
            }
        }
    }

    public bool IsOffsetRevertible
    {
        get => _isOffsetRevertible;
        set
        {
            if (SetProperty(ref _isOffsetRevertible, value))
            {
                RaisePropertyChanged(nameof(HasRevertibleProperties));
            }
        }
    }

    public double Opacity
    {
        get => _opacity;
        set
        {
            if (SetProperty(ref _opacity, value))
            {
                // The percentage is scaled to a fraction before it is sent, so 50 becomes 0.5.
                _propertiesPanel.ChangeEffectPropertyValue(EffectDef.ModelName, OpacityPropertyName, value / 100, _propertySetterProvider.GetPropertySetter(PropertyCategory.LocalEffect));
            }
        }
    }

    public bool IsOpacityRevertible
    {
        get => _isOpacityRevertible;
        set
        {
            if (SetProperty(ref _isOpacityRevertible, value))
            {
                RaisePropertyChanged(nameof(HasRevertibleProperties));
            }
        }
    }

    public double Blur
    {
        get => _blur;
        set
        {
            if (SetProperty(ref _blur, value))
            {
                _propertiesPanel.ChangeEffectPropertyValue(EffectDef.ModelName, BlurPropertyName, value, _propertySetterProvider.GetPropertySetter(PropertyCategory.LocalEffect));
            }
        }
    }

    public bool IsBlurRevertible
    {
        get => _isBlurRevertible;
        set
        {
            if (SetProperty(ref _isBlurRevertible, value))
            {
                RaisePropertyChanged(nameof(HasRevertibleProperties));
            }
        }
    }

    public Color Color
    {
        get => _color;
        set
        {
            if (SetProperty(ref _color, value))
            {
                // Each channel is scaled to the 0–1 range (R 255 becomes 1.0, 128 becomes about
                // 0.502), and all four are sent in one call.
                var colorProperties = new Dictionary<string, double>
                 {
                     { ColorRedPropertyName, value.R / 255.0 },
                     { ColorGreenPropertyName, value.G / 255.0 },
                     { ColorBluePropertyName, value.B / 255.0 },
                     { ColorAlphaPropertyName, value.A / 255.0 }
                 };

                _propertiesPanel.ChangeEffectPropertyValues(EffectDef.ModelName, colorProperties, _propertySetterProvider.GetPropertySetter(PropertyCategory.LocalEffect));
            }
        }
    }

    /// <summary>
    /// UpdateProperties clears this flag when any color channel is indeterminate.
    /// </summary>
    public bool ShouldShowColorSwatch
    {
        get => _shouldShowColorSwatch;
        set => SetProperty(ref _shouldShowColorSwatch, value);
    }

    public bool IsColorRevertible
    {
        get => _isColorRevertible;
        set
        {
            if (SetProperty(ref _isColorRevertible, value))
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
                // Ease values are sent by the literal effect name "CursorShadow" with no property
                // setter.
                _propertiesPanel.ChangeEffectEaseIn("CursorShadow", value);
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
                _propertiesPanel.ChangeEffectEaseOut("CursorShadow", value);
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

    private IEnumerable<string> ColorPropertyNames()
    {
        return
        [
            ColorRedPropertyName,
            ColorGreenPropertyName,
            ColorBluePropertyName,
            ColorAlphaPropertyName
        ];
    }

    private void RevertAll()
    {
        _propertiesPanel.RevertAllEffectProperties(EffectDef.ModelName, _propertySetterProvider.GetRevertPropertySetter());
    }

    private void RevertProperty(string propertyName)
    {
        // Every revert in this class passes "double" as the value type name, the color channels
        // included.
        _propertiesPanel.RevertEffectPropertyValue(EffectDef.ModelName, propertyName, "double", _propertySetterProvider.GetRevertPropertySetter());
    }

    private void RevertProperties(IEnumerable<string> propertyNames)
    {
        _propertiesPanel.RevertEffectPropertyValues(EffectDef.ModelName, propertyNames, "double", _propertySetterProvider.GetRevertPropertySetter());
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
    /// True when at least one of the seven revertible flags is set.
    /// </summary>
    public bool HasRevertibleProperties => IsAngleRevertible || IsOffsetRevertible || IsOpacityRevertible
                                           || IsBlurRevertible || IsColorRevertible || IsEaseInRevertible || IsEaseOutRevertible;

    public void UpdateProperties(IEnumerable<DynamicProperty> properties)
    {
        // Prop enumerates this sequence again on every call, and the color section alone looks up
        // each channel twice. Each lookup is a linear scan.
        var propertyList = properties;

        // Values assigned through the public setters below are also sent back to the panel
        // whenever they differ from the current value.
        var angleProp = Prop(AnglePropertyName);
        if (angleProp != null)
        {
            // The model angle is in radians, so π/2 becomes 90 degrees. The cast throws if Value
            // is not a boxed double.
            Angle = (double)angleProp.Value * (180.0 / Math.PI);
            IsAngleRevertible = angleProp.IsRevertible;
        }

        var alphaProp = Prop(ColorAlphaPropertyName);
        var redProp = Prop(ColorRedPropertyName);
        var greenProp = Prop(ColorGreenPropertyName);
        var blueProp = Prop(ColorBluePropertyName);
        // The color changes only when all four channels are present. Otherwise the previous color
        // and its revertible flag are kept.
        if (alphaProp != null && redProp != null && greenProp != null && blueProp != null)
        {
            Color = DoublesToColorConverter.FromARGB(
                (double)alphaProp.Value,
                (double)redProp.Value,
                (double)greenProp.Value,
                (double)blueProp.Value);
            // The color counts as revertible if any one of its channels is revertible.
            IsColorRevertible = alphaProp.IsRevertible || redProp.IsRevertible || greenProp.IsRevertible || blueProp.IsRevertible;
        }

        // Hides the swatch when any channel is indeterminate. A channel absent from the list
        // does not count as indeterminate.
        ShouldShowColorSwatch = !ColorPropertyNames().Any(cpn => Prop(cpn)?.IsIndeterminate == true);

        var offsetProp = Prop(OffsetPropertyName);
        if (offsetProp != null)
        {
            Offset = (double)offsetProp.Value;
            IsOffsetRevertible = offsetProp.IsRevertible;
        }

        var opacityProp = Prop(OpacityPropertyName);
        if (opacityProp != null)
        {
            // A model opacity of 0.25 is shown as 25.
            Opacity = (double)opacityProp.Value * 100.0;
            IsOpacityRevertible = opacityProp.IsRevertible;
        }

        var blurProp = Prop(BlurPropertyName);
        if (blurProp != null)
        {
            Blur = (double)blurProp.Value;
            IsBlurRevertible = blurProp.IsRevertible;
        }

        // Returns the first property with a matching name, or null when none matches.
        DynamicProperty Prop(string propertyName)
        {
            return propertyList.FirstOrDefault(p => p.Name.Equals(propertyName, StringComparison.OrdinalIgnoreCase));
        }
    }

    /// <summary>
    /// Values are stored before the revertible flags, in the fields directly, so the received
    /// ease values are not pushed back to the panel.
    /// </summary>
    public void UpdateEasingData(EffectEasingData effectEasingData)
    {
        SetProperty(ref _easeIn, effectEasingData.EaseInSeconds, nameof(EaseIn));
        SetProperty(ref _easeOut, effectEasingData.EaseOutSeconds, nameof(EaseOut));
        // These setters raise the change for HasRevertibleProperties, which refreshes the
        // availability of RevertAllCommand.
        IsEaseInRevertible = effectEasingData.IsEaseInRevertible;
        IsEaseOutRevertible = effectEasingData.IsEaseOutRevertible;
    }
}
