/*
 * Backs the sketch motion callout section of the properties panel: border thickness, border
 * colour, horizontal and vertical flip, and draw time. Values flow both ways.
 * UpdateSketchMotionCalloutSectionProperties loads them from event args, and each property setter
 * forwards a changed value to IPropertiesPanel with a setter object from
 * IGetPropertySetterProvider. The revertable flags come only from the args. The revert commands
 * ask the panel to restore values with the revert setter, and RevertSketchMotion gathers several
 * properties into one call. Colour, thickness and draw time are forwarded only while the panel
 * reports IsReady; the flips are forwarded on any change to a non-null value.
 */
using System;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using InteropDependencies.Annotations;
using InteropDependencies.Project;
using InteropDependencies.PropertiesPanel;
using Theming.Colors;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Presets;
using SketchMotionCalloutEventArgs = WPFCommonFiles.SketchMotionCalloutEventArgs;

namespace WPFPropertiesPanel.Annotations;

public class SketchMotionViewModel : ViewModelBase, IControlCommandCombinerProvider
{
    /// <summary>
    /// Target of every forwarded change and revert; its IsReady flag gates the colour, thickness
    /// and draw time setters.
    /// </summary>
    private readonly IPropertiesPanel _propertiesPanel;
    /// <summary>
    /// Asked for a PropertySetter on each forward: GetPropertySetter for edits and
    /// GetRevertPropertySetter for reverts.
    /// </summary>
    private readonly IGetPropertySetterProvider _getPropertySetterProvider;
    private double _sketchMotionCalloutBorderThickness;
    private bool _isSketchMotionBorderThicknessRevertable;
    private ICommand? _revertSketchMotionBorderThicknessCommand;
    private Color _sketchMotionCalloutBorderColor;
    private bool _isSketchMotionBorderRevertable;
    private ICommand? _revertSketchMotionBorderCommand;
    /// <summary>
    /// Nullable, so the state can hold no value; a null is stored but never sent to the panel.
    /// </summary>
    private bool? _sketchMotionCalloutFlipHorizontally;
    private bool? _sketchMotionCalloutFlipVertically;
    private double _sketchMotionDrawTimeDuration;
    private bool _isSketchMotionDrawTimeRevertable;
    private ICommand? _revertSketchMotionDrawTimeCommand;
    /// <summary>
    /// Starts true, so the swatch shows before any args arrive.
    /// </summary>
    private bool _showSketchMotionCalloutBorderColorSwatch = true;
    /// <summary>
    /// Initial slider maximum of 5.0 until args supply DrawTimeSliderMax.
    /// </summary>
    private double _sketchMotionDrawTimeSliderMax = 5.0;
    private bool _isSketchMotionRevertable;
    private ICommand? _revertSketchMotionCommand;

    /// <summary>
    /// Every dependency is required: a null argument throws ArgumentNullException naming it, so all
    /// members are non-null after construction.
    /// </summary>
    public SketchMotionViewModel(IPropertiesPanel propertiesPanel,
        IGetPropertySetterProvider getPropertySetterProvider,
        IControlCommandCombiner controlCommandCombiner,
        IThemeColorPaletteFactory themeColorPaletteFactory,
        IPresetableAnnotationViewModel presetableAnnotationViewModel,
        ICalloutSelectionStateViewModel calloutSelectionStateViewModel)
    {
        _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
        _getPropertySetterProvider = getPropertySetterProvider ??
                                     throw new ArgumentNullException(nameof(getPropertySetterProvider));
        ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
        ThemeColorPaletteFactory =
            themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
        PresetableAnnotationViewModel = presetableAnnotationViewModel ?? throw new ArgumentNullException(nameof(presetableAnnotationViewModel));
        CalloutSelectionStateViewModel =
            calloutSelectionStateViewModel ?? throw new ArgumentNullException(nameof(calloutSelectionStateViewModel));
    }

    public IControlCommandCombiner ControlCommandCombiner { get; }
    public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
    public IPresetableAnnotationViewModel PresetableAnnotationViewModel { get; }
    public ICalloutSelectionStateViewModel CalloutSelectionStateViewModel { get; }


    public double SketchMotionCalloutBorderThickness
    {
        get => _sketchMotionCalloutBorderThickness;
        set
        {
            // A value is forwarded only when SetProperty returns true and the panel is ready;
            // otherwise it is kept locally and the panel is left untouched.
            if (SetProperty(ref _sketchMotionCalloutBorderThickness, value) && _propertiesPanel.IsReady)
            {
                _propertiesPanel.ChangeAnnotationDoubleProperty(CalloutType.SketchMotion, PropertyType.CalloutBorderThickness, _sketchMotionCalloutBorderThickness, _getPropertySetterProvider.GetPropertySetter());
            }
        }
    }

    public bool IsSketchMotionBorderThicknessRevertable
    {
        get => _isSketchMotionBorderThicknessRevertable;
        set => SetProperty(ref _isSketchMotionBorderThicknessRevertable, value);
    }

    /// <summary>
    /// Built on first access and cached by ??=; its can-execute delegate always returns true, so
    /// the revert is offered regardless of IsSketchMotionBorderThicknessRevertable.
    /// </summary>
    public ICommand RevertSketchMotionBorderThicknessCommand => _revertSketchMotionBorderThicknessCommand ??=
        new RelayCommand(() =>
        {
            _propertiesPanel.RevertCalloutSectionPropertyValue(PropertyType.CalloutBorderThickness, CalloutType.SketchMotion, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () =>
        {
            return true;
        });

    public Color SketchMotionCalloutBorderColor
    {
        get => _sketchMotionCalloutBorderColor;
        set
        {
            // Like thickness, a color change is only stored while the panel is not ready.
            if (SetProperty(ref _sketchMotionCalloutBorderColor, value) && _propertiesPanel.IsReady)
            {
                // The colour is always stored, but it reaches the panel only when SetProperty
                // returns true and the panel is ready; it is sent as the BorderColor callout
                // property type rather than a PropertyType.
                _propertiesPanel.ChangeAnnotationColorProperty(CalloutType.SketchMotion, CalloutPropertyType.BorderColor, _sketchMotionCalloutBorderColor, _getPropertySetterProvider.GetPropertySetter());
            }
        }
    }

    public bool ShowSketchMotionCalloutBorderColorSwatch
    {
        get => _showSketchMotionCalloutBorderColorSwatch;
        set => SetProperty(ref _showSketchMotionCalloutBorderColorSwatch, value);
    }

    public bool IsSketchMotionBorderRevertable
    {
        get => _isSketchMotionBorderRevertable;
        set => SetProperty(ref _isSketchMotionBorderRevertable, value);
    }

    public ICommand RevertSketchMotionBorderCommand => _revertSketchMotionBorderCommand ??=
        new RelayCommand(() =>
        {
            // Border colour spans several properties, so the whole
            // AnnotationComponentData.BorderColorProperties group is reverted in one call.
            _propertiesPanel.RevertCalloutSectionPropertyValues(AnnotationComponentData.BorderColorProperties, CalloutType.SketchMotion, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () =>
        {
            return true;
        });

    public bool? SketchMotionCalloutFlipHorizontally
    {
        get => _sketchMotionCalloutFlipHorizontally;
        set
        {
            // Unlike the colour, thickness and draw time setters, this one does not check IsReady;
            // any non-null change is forwarded.
            if (SetProperty(ref _sketchMotionCalloutFlipHorizontally, value) && _sketchMotionCalloutFlipHorizontally != null)
            {
                // The panel takes flips as doubles: true is sent as 1 and false as 0.
                _propertiesPanel.ChangeAnnotationDoubleProperty(CalloutType.SketchMotion,
                    PropertyType.CalloutFlipHorizontally, _sketchMotionCalloutFlipHorizontally.Value ? 1 : 0, _getPropertySetterProvider.GetPropertySetter());
            }
        }
    }

    public bool? SketchMotionCalloutFlipVertically
    {
        get => _sketchMotionCalloutFlipVertically;
        set
        {
            if (SetProperty(ref _sketchMotionCalloutFlipVertically, value) && _sketchMotionCalloutFlipVertically != null)
            {
                _propertiesPanel.ChangeAnnotationDoubleProperty(CalloutType.SketchMotion, PropertyType.CalloutFlipVertically,
                    _sketchMotionCalloutFlipVertically.Value ? 1 : 0, _getPropertySetterProvider.GetPropertySetter());
            }
        }
    }

    public double SketchMotionDrawTimeDuration
    {
        get => _sketchMotionDrawTimeDuration;
        set
        {
            if (SetProperty(ref _sketchMotionDrawTimeDuration, value))
            {
                if (_propertiesPanel.IsReady)
                {
                    _propertiesPanel.ChangeAnnotationDoubleProperty(CalloutType.SketchMotion, PropertyType.CalloutDuration, _sketchMotionDrawTimeDuration, _getPropertySetterProvider.GetPropertySetter());
                }
                // Raised whenever the duration changes, whether or not the panel is ready, so
                // bindings re-read the draw time revertable flag; its stored value is not altered
                // here.
                OnPropertyChanged(nameof(IsSketchMotionDrawTimeRevertable));
            }
        }
    }

    public bool IsSketchMotionDrawTimeRevertable
    {
        get => _isSketchMotionDrawTimeRevertable;
        set => SetProperty(ref _isSketchMotionDrawTimeRevertable, value);
    }

    public ICommand RevertSketchMotionDrawTimeCommand => _revertSketchMotionDrawTimeCommand ??=
        new RelayCommand(() =>
        {
            _propertiesPanel.RevertCalloutSectionPropertyValue(PropertyType.CalloutDuration, CalloutType.SketchMotion, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () =>
        {
            return true;
        });

    public double SketchMotionDrawTimeSliderMax
    {
        get => _sketchMotionDrawTimeSliderMax;
        set => SetProperty(ref _sketchMotionDrawTimeSliderMax, value);
    }

    public bool IsSketchMotionRevertable
    {
        get => _isSketchMotionRevertable;
        set => SetProperty(ref _isSketchMotionRevertable, value);
    }

    /// <summary>
    /// Always executable; it does not consult IsSketchMotionRevertable.
    /// </summary>
    public ICommand RevertSketchMotionCommand => _revertSketchMotionCommand ??=
        new RelayCommand(() =>
        {
            RevertSketchMotion();
        }, () =>
        {
            return true;
        });

    /// <summary>
    /// Reverts, in one panel call, each property whose flag says it is revertable; the two flip
    /// properties are added unconditionally because no flags are kept for them here.
    /// </summary>
    private void RevertSketchMotion()
    {
        var propertyList = new List<PropertyType>();

        //Border
        if (IsSketchMotionBorderRevertable)
        {
            propertyList.AddRange(AnnotationComponentData.BorderColorProperties);
        }

        if (IsSketchMotionBorderThicknessRevertable)
        {
            propertyList.Add(PropertyType.CalloutBorderThickness);
        }

        if (IsSketchMotionDrawTimeRevertable)
        {
            propertyList.Add(PropertyType.CalloutDuration);
        }

        // Example: with only the thickness flag set, the list is CalloutBorderThickness,
        // CalloutFlipHorizontally, CalloutFlipVertically.
        propertyList.Add(PropertyType.CalloutFlipHorizontally);
        propertyList.Add(PropertyType.CalloutFlipVertically);

        _propertiesPanel.RevertCalloutSectionPropertyValues(propertyList, CalloutType.SketchMotion, _getPropertySetterProvider.GetRevertPropertySetter());
    }

    /// <summary>
    /// Loads the section from args. The revertable flags are set after the values, and the overall
    /// flag is set last so that it reads the three flags just stored.
    /// </summary>
    public void UpdateSketchMotionCalloutSectionProperties(SketchMotionCalloutEventArgs args)
    {
        // The setters used here also write back to the panel whenever a value changes; only
        // colour, thickness and draw time skip that while the panel is not ready.
        SketchMotionCalloutBorderColor = args.BorderColor;
        // The swatch shows only while the selection holds a single border colour.
        ShowSketchMotionCalloutBorderColorSwatch = !args.BorderColorIsIndeterminate;
        SketchMotionCalloutBorderThickness = args.SketchMotionThickness;
        SketchMotionCalloutFlipHorizontally = args.FlipX;
        SketchMotionCalloutFlipVertically = args.FlipY;
        SketchMotionDrawTimeDuration = args.DrawTime;
        SketchMotionDrawTimeSliderMax = args.DrawTimeSliderMax;

        IsSketchMotionBorderRevertable = args.BorderRevertable;
        IsSketchMotionBorderThicknessRevertable = args.SketchMotionThicknessRevertable;
        IsSketchMotionDrawTimeRevertable = args.DrawTimeRevertable;
        // True if any single part can revert; the flip flags come straight from args because no
        // field holds them. Example: all three stored flags false and FlipXRevertable true gives
        // true.
        IsSketchMotionRevertable = IsSketchMotionBorderRevertable || IsSketchMotionBorderThicknessRevertable ||
                                   IsSketchMotionDrawTimeRevertable || args.FlipXRevertable || args.FlipYRevertable;
    }
}
