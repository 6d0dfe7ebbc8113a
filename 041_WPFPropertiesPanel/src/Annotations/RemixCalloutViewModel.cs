/*
 * Mirrors the properties of the selected remix callouts into bindable state and writes the user's
 * edits back to the properties panel. UpdateRemixCalloutSectionProperties fills the section from
 * event arguments. The shape, style, colour and number setters forward a changed value to
 * IPropertiesPanel, and colour and number values also get a setter from
 * IGetPropertySetterProvider. Per-section revertable flags decide which property types the
 * combined revert collects, while each section's own revert command sends its types directly.
 * Opacities are held here as percentages and sent to the panel as fractions.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows.Input;
using System.Windows.Media;
using InteropDependencies.Annotations;
using InteropDependencies.PropertiesPanel;
using InteropDependencies.Project;
using Theming.Colors;
using Theming.PickerControl;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Presets;
using WPFPropertiesPanel.ViewModel;
using RemixCalloutEventArgs = WPFCommonFiles.RemixCalloutEventArgs;
using CalloutPropertyType = InteropDependencies.Annotations.CalloutPropertyType;
using CalloutType = InteropDependencies.Annotations.CalloutType;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.Annotations;

/// <summary>
/// Exposes the injected combiner unchanged through ControlCommandCombiner, which is how it meets
/// IControlCommandCombinerProvider.
/// </summary>
public class RemixCalloutViewModel : ViewModelBase, IRemixCalloutViewModel, IControlCommandCombinerProvider
{
    public ICalloutSelectionStateViewModel CalloutSelectionStateViewModel { get; }

    public IThemePickerViewModel CalloutPropertiesPanelThemePickerViewModel { get; }

    private readonly IPropertiesPanel _propertiesPanel;
    private readonly IGetPropertySetterProvider _getPropertySetterProvider;
    private readonly IControlCommandCombiner _controlCommandCombiner;

    public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }

    public ITimelineSelectionState TimelineSelectionState { get; }

    public IPresetableAnnotationViewModel PresetableAnnotationViewModel { get; }

    public RemixCalloutViewModel(IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetter,
        IControlCommandCombiner controlCommandCombiner,
        ICalloutSelectionStateViewModel calloutSelectionStateViewModel, IThemePickerFactory themePickerFactory,
        IThemeColorPaletteFactory themeColorPaletteFactory, ITimelineSelectionState timelineSelectionState,
        IPresetableAnnotationViewModel presetableAnnotationViewModel)
    {
        // Every dependency is required; a null argument throws ArgumentNullException naming that
        // parameter.
        _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
        _getPropertySetterProvider = getPropertySetter ?? throw new ArgumentNullException(nameof(getPropertySetter));
        _controlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
        CalloutSelectionStateViewModel = calloutSelectionStateViewModel ?? throw new ArgumentNullException(nameof(calloutSelectionStateViewModel));
        ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
        TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
        PresetableAnnotationViewModel = presetableAnnotationViewModel ?? throw new ArgumentNullException(nameof(presetableAnnotationViewModel));
        // The theme picker factory is not stored, so it is checked on its own and used once to
        // create the callout theme picker.
        if (themePickerFactory == null)
        {
            throw new ArgumentNullException(nameof(themePickerFactory));
        }

        CalloutPropertiesPanelThemePickerViewModel = themePickerFactory.CreateCalloutThemePicker();
    }

    #region Properties

    /// <summary>
    /// Null when the selection has no shape or no entry of RemixShapesWithText matched it.
    /// </summary>
    private CalloutShapeComboBoxItem? _currentRemixCallout;
    public CalloutShapeComboBoxItem? CurrentRemixCallout
    {
        get
        {
            return _currentRemixCallout;
        }
        set
        {
            // The panel is told of a new shape only when the value changed and is not null, so
            // clearing the selection leaves the callout type alone; the shape is turned into its
            // file through RemixCalloutShapeToFileMap.
            if (SetProperty(ref _currentRemixCallout, value) && _currentRemixCallout != null)
            {
                _propertiesPanel.ChangeCalloutType(CalloutType.Remix,
                    CalloutConverter.RemixCalloutShapeToFileMap[_currentRemixCallout.CalloutShape], "remix");
            }
        }
    }

    private RemixCalloutFillStyle _currentRemixCalloutFillStyle;
    public RemixCalloutFillStyle CurrentRemixCalloutFillStyle
    {
        get
        {
            return _currentRemixCalloutFillStyle;
        }
        set
        {
            if (SetProperty(ref _currentRemixCalloutFillStyle, value))
            {
                // The enum is converted to the panel's string form by CalloutConverter before it
                // is sent.
                _propertiesPanel.ChangeCalloutStringPropertyValue(CalloutType.Remix, PropertyType.RemixCalloutFillType, CalloutConverter.FillStyleToString(_currentRemixCalloutFillStyle));
            }
        }
    }

    
    /// <summary>
    /// Starts visible and keeps that state until the first update reports an indeterminate fill
    /// colour.
    /// </summary>
    private bool _showRemixCalloutFillColorSwatch = true;
    private Color _remixCalloutFillColor;
    public Color RemixCalloutFillColor
    {
        get
        {
            return _remixCalloutFillColor;
        }
        set
        {
            if (SetProperty(ref _remixCalloutFillColor, value))
            {
                // Sent under FillColorKey with the setter for the annotation category.
                _propertiesPanel.ChangeAnnotationColorProperty(CalloutType.Remix,
                    CalloutPropertyType.FillColorKey, _remixCalloutFillColor,
                    _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Annotation));
            }
        }
    }

    /// <summary>
    /// View-only flag: changing it makes no panel call.
    /// </summary>
    public bool ShowRemixCalloutFillColorSwatch
    {
        get
        {
            return _showRemixCalloutFillColorSwatch;
        }
        set
        {
            SetProperty(ref _showRemixCalloutFillColorSwatch, value);
        }
    }

    private double _remixCalloutFillOpacity;
    public double RemixCalloutFillOpacity
    {
        get
        {
            return _remixCalloutFillOpacity;
        }
        set
        {
            if (SetProperty(ref _remixCalloutFillOpacity, value))
            {
                // The bound value is a percentage and is divided by 100 before it reaches the
                // panel, so 75 is sent as 0.75.
                _propertiesPanel.ChangeAnnotationDoubleProperty(CalloutType.Remix,
                    PropertyType.RemixCalloutFillOpacity, _remixCalloutFillOpacity / 100d,
                    _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Annotation));
            }
        }
    }

    private RemixCalloutStrokeStyle _currentRemixCalloutStrokeStyle;
    public RemixCalloutStrokeStyle CurrentRemixCalloutStrokeStyle
    {
        get
        {
            return _currentRemixCalloutStrokeStyle;
        }
        set
        {
            if (SetProperty(ref _currentRemixCalloutStrokeStyle, value))
            {
                // Converted to the panel's string form, as the fill style is.
                _propertiesPanel.ChangeCalloutStringPropertyValue(CalloutType.Remix, PropertyType.RemixCalloutStrokeStyle, CalloutConverter.StrokeStyleToString(_currentRemixCalloutStrokeStyle));
            }
        }
    }
    
    private Color _remixCalloutBorderColor;
    public Color RemixCalloutBorderColor
    {
        get
        {
            return _remixCalloutBorderColor;
        }
        set
        {
            if (SetProperty(ref _remixCalloutBorderColor, value))
            {
                // Sent under BorderColorKey with the annotation-category setter, the same path as
                // the fill colour.
                _propertiesPanel.ChangeAnnotationColorProperty(CalloutType.Remix,
                    CalloutPropertyType.BorderColorKey, _remixCalloutBorderColor,
                    _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Annotation));
            }
        }
    }

    private bool _showRemixCalloutBorderColorSwatch = true;
    public bool ShowRemixCalloutBorderColorSwatch
    {
        get
        {
            return _showRemixCalloutBorderColorSwatch;
        }
        set
        {
            SetProperty(ref _showRemixCalloutBorderColorSwatch, value);
        }
    }

    private double _remixCalloutBorderThickness;
    public double RemixCalloutBorderThickness
    {
        get
        {
            return _remixCalloutBorderThickness;
        }
        set
        {
            // Protect against setting the border thickness before the panel is fully set up
            if (SetProperty(ref _remixCalloutBorderThickness, value) && _propertiesPanel.IsReady)
            {
                // Thickness is sent as it is, without the division by 100 applied to the
                // opacities.
                _propertiesPanel.ChangeAnnotationDoubleProperty(CalloutType.Remix,
                    PropertyType.RemixCalloutBorderThickness, _remixCalloutBorderThickness,
                    _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Annotation));
            }
        }
    }

    private double _remixCalloutBorderOpacity;
    public double RemixCalloutBorderOpacity
    {
        get
        {
            return _remixCalloutBorderOpacity;
        }
        set
        {
            if (SetProperty(ref _remixCalloutBorderOpacity, value))
            {
                // Scaled like the fill opacity: 40 is sent as 0.4.
                _propertiesPanel.ChangeAnnotationDoubleProperty(CalloutType.Remix,
                    PropertyType.RemixCalloutBorderOpacity, _remixCalloutBorderOpacity / 100d,
                    _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Annotation));
            }
        }
    }

    /// <summary>
    /// The revertable flags are set only from the update arguments and are read by
    /// RevertRemixCallout when the combined revert runs.
    /// </summary>
    private bool _isRemixCalloutShapeRevertable;
    public bool IsRemixCalloutShapeRevertable
    {
        get
        {
            return _isRemixCalloutShapeRevertable;
        }
        set
        {
            SetProperty(ref _isRemixCalloutShapeRevertable, value);
        }
    }

    private ICommand? _revertRemixCalloutShapeCommand;
    /// <summary>
    /// Built on first read and cached through ??=, so bindings get one instance. It can always
    /// execute and reverts only the shape.
    /// </summary>
    public ICommand RevertRemixCalloutShapeCommand => _revertRemixCalloutShapeCommand ??= new RelayCommand(
        () =>
        {
            _propertiesPanel.RevertCalloutShape(CalloutType.Remix);
        },
        () =>
        {
            return true;
        });

    private bool _isRemixCalloutFillRevertable;
    public bool IsRemixCalloutFillRevertable
    {
        get
        {
            return _isRemixCalloutFillRevertable;
        }
        set
        {
            SetProperty(ref _isRemixCalloutFillRevertable, value);
        }
    }

    private ICommand? _revertRemixCalloutFillColorCommand;
    public ICommand RevertRemixCalloutFillColorCommand => _revertRemixCalloutFillColorCommand ??= new RelayCommand(
        () =>
        {
            // Reverts the whole FillColorPropertyTypes group with the revert setter, where the
            // opacity command below sends a single property type.
            _propertiesPanel.RevertCalloutSectionPropertyValues(PropertyComponentsProvider.FillColorPropertyTypes,
                CalloutType.Remix,
                _getPropertySetterProvider.GetRevertPropertySetter());
        },
        () =>
        {
            return true;
        });

    private bool _isRemixCalloutFillOpacityRevertable;
    public bool IsRemixCalloutFillOpacityRevertable
    {
        get
        {
            return _isRemixCalloutFillOpacityRevertable;
        }
        set
        {
            SetProperty(ref _isRemixCalloutFillOpacityRevertable, value);
        }
    }

    private ICommand? _revertRemixCalloutFillOpacityCommand;
    public ICommand RevertRemixCalloutFillOpacityCommand => _revertRemixCalloutFillOpacityCommand ??= new RelayCommand(
        () =>
        {
            // Reverts just the fill opacity.
            _propertiesPanel.RevertCalloutSectionPropertyValue(PropertyType.RemixCalloutFillOpacity,
                CalloutType.Remix,
                _getPropertySetterProvider.GetRevertPropertySetter());
        },
        () =>
        {
            return true;
        });

    private double _remixCalloutCornerRadius;
    public double RemixCalloutCornerRadius
    {
        get
        {
            return _remixCalloutCornerRadius;
        }
        set
        {
            if (SetProperty(ref _remixCalloutCornerRadius, value))
            {
                // Sent without scaling, like the border thickness.
                _propertiesPanel.ChangeAnnotationDoubleProperty(CalloutType.Remix,
                    PropertyType.RemixCalloutCornerRadius, _remixCalloutCornerRadius,
                    _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Annotation));
            }
        }
    }

    private bool _isRemixCalloutBorderRevertable;
    public bool IsRemixCalloutBorderRevertable
    {
        get
        {
            return _isRemixCalloutBorderRevertable;
        }
        set
        {
            SetProperty(ref _isRemixCalloutBorderRevertable, value);
        }
    }

    private ICommand? _revertRemixCalloutBorderCommand;
    public ICommand RevertRemixCalloutBorderCommand => _revertRemixCalloutBorderCommand ??= new RelayCommand(
        () =>
        {
            // Reverts the whole BorderColorPropertyTypes group in one call.
            _propertiesPanel.RevertCalloutSectionPropertyValues(PropertyComponentsProvider.BorderColorPropertyTypes,
                CalloutType.Remix, _getPropertySetterProvider.GetRevertPropertySetter());
        },
        () =>
        {
            return true;
        });

    private bool _isRemixCalloutBorderOpacityRevertable;
    public bool IsRemixCalloutBorderOpacityRevertable
    {
        get
        {
            return _isRemixCalloutBorderOpacityRevertable;
        }
        set
        {
            SetProperty(ref _isRemixCalloutBorderOpacityRevertable, value);
        }
    }

    private ICommand? _revertRemixCalloutBorderOpacityCommand;
    public ICommand RevertRemixCalloutBorderOpacityCommand => _revertRemixCalloutBorderOpacityCommand ??= new RelayCommand(
        () =>
        {
            // Reverts just the border opacity.
            _propertiesPanel.RevertCalloutSectionPropertyValue(PropertyType.RemixCalloutBorderOpacity,
                CalloutType.Remix, _getPropertySetterProvider.GetRevertPropertySetter());
        },
        () =>
        {
            return true;
        });

    private bool _isRemixCalloutBorderThicknessRevertable;
    public bool IsRemixCalloutBorderThicknessRevertable
    {
        get
        {
            return _isRemixCalloutBorderThicknessRevertable;
        }
        set
        {
            SetProperty(ref _isRemixCalloutBorderThicknessRevertable, value);
        }
    }

    private ICommand? _revertRemixCalloutBorderThicknessCommand;
    public ICommand RevertRemixCalloutBorderThicknessCommand => _revertRemixCalloutBorderThicknessCommand ??= new RelayCommand(
        () =>
        {
            // Reverts just the border thickness.
            _propertiesPanel.RevertCalloutSectionPropertyValue(PropertyType.RemixCalloutBorderThickness,
                CalloutType.Remix, _getPropertySetterProvider.GetRevertPropertySetter());
        },
        () =>
        {
            return true;
        });

    /// <summary>
    /// Set to true in the update when any of the six section flags is true.
    /// </summary>
    private bool _isRemixCalloutRevertable;
    public bool IsRemixCalloutRevertable
    {
        get
        {
            return _isRemixCalloutRevertable;
        }
        set
        {
            SetProperty(ref _isRemixCalloutRevertable, value);
        }
    }

    private ICommand? _revertRemixCalloutCommand;
    public ICommand RevertRemixCalloutCommand => _revertRemixCalloutCommand ??= new RelayCommand(
        () =>
        {
            // The flags are read at execution time, so the revert follows the latest update.
            RevertRemixCallout();
        },
        () =>
        {
            return true;
        });

    public IControlCommandCombiner ControlCommandCombiner => _controlCommandCombiner;

    #endregion

    #region ViewModelMethods

    /// <summary>
    /// Gathers the property types of each section whose flag is set and asks the panel to revert
    /// them in one call. The shape is not a property type, so its flag goes as its own argument.
    /// With no flags set the list is empty and the shape flag is false.
    /// </summary>
    private void RevertRemixCallout()
    {
        var propertyTypes = new List<PropertyType>();

        if (IsRemixCalloutFillRevertable)
        {
            propertyTypes.AddRange(PropertyComponentsProvider.FillColorPropertyTypes);
        }

        if (IsRemixCalloutFillOpacityRevertable)
        {
            propertyTypes.Add(PropertyType.RemixCalloutFillOpacity);
        }

        if (IsRemixCalloutBorderRevertable)
        {
            propertyTypes.AddRange(PropertyComponentsProvider.BorderColorPropertyTypes);
        }

        if (IsRemixCalloutBorderOpacityRevertable)
        {
            propertyTypes.Add(PropertyType.RemixCalloutBorderOpacity);
        }

        if (IsRemixCalloutBorderThicknessRevertable)
        {
            propertyTypes.Add(PropertyType.RemixCalloutBorderThickness);
        }

        _propertiesPanel.RevertCallout(IsRemixCalloutShapeRevertable, propertyTypes,
            _getPropertySetterProvider.GetRevertPropertySetter(), CalloutType.Remix);
    }

    /// <summary>
    /// Because the setters forward changed values, each assignment here that differs from the
    /// current value also writes back to the panel. The thickness is the exception while the panel
    /// is not ready.
    /// </summary>
    public void UpdateRemixCalloutSectionProperties(RemixCalloutEventArgs args)
    {
        UpdateCurrentCalloutShape(args);
        // Each swatch shows only while the selection holds a single colour.
        ShowRemixCalloutFillColorSwatch = !args.FillColorIsIndeterminate;
        // The colour goes through AsOpaqueColor, and its opacity arrives as a separate value on
        // the next line.
        RemixCalloutFillColor = args.FillColor.AsOpaqueColor();
        RemixCalloutFillOpacity = args.FillOpacity;

        RemixCalloutBorderColor = args.BorderColor.AsOpaqueColor();
        RemixCalloutBorderOpacity = args.BorderOpacity;
        ShowRemixCalloutBorderColorSwatch = !args.BorderColorIsIndeterminate;
        // The thickness is taken as it is, so a fractional value such as 2.9 is kept.
        RemixCalloutBorderThickness = args.BorderThickness;

        RemixCalloutCornerRadius = args.CornerRadius;
        CurrentRemixCalloutFillStyle = CalloutConverter.StringToFillStyle(args.FillStyle);
        CurrentRemixCalloutStrokeStyle = CalloutConverter.StringToStrokeStyle(args.BorderStyle);

        // The flags are set after the values, so RevertRemixCallout always sees them matching the
        // section they describe.
        IsRemixCalloutShapeRevertable = args.ShapeRevertable;
        IsRemixCalloutFillRevertable = args.FillRevertable;
        IsRemixCalloutFillOpacityRevertable = args.FillOpacityRevertable;
        IsRemixCalloutBorderOpacityRevertable = args.BorderOpacityRevertable;
        IsRemixCalloutBorderThicknessRevertable = args.BorderThicknessRevertable;
        IsRemixCalloutBorderRevertable = args.BorderRevertable;
        // If only BorderOpacityRevertable is true, this is still true and the combined revert is
        // offered.
        IsRemixCalloutRevertable = args.ShapeRevertable || args.FillRevertable || args.FillOpacityRevertable ||
                                   args.BorderRevertable || args.BorderOpacityRevertable ||
                                   args.BorderThicknessRevertable;

        (CalloutPropertiesPanelThemePickerViewModel as PropertiesPanelThemePickerViewModel)?.UpdateUI();
    }

    /// <summary>
    /// Maps the file name in args.Shape back to a shape through RemixCalloutFileToShapeMap, then
    /// picks the first matching entry of RemixShapesWithText. If the name is not in the map,
    /// shapeFromMap is null and the search can only match an entry whose shape is null; otherwise
    /// it yields null.
    /// </summary>
    private void UpdateCurrentCalloutShape(RemixCalloutEventArgs args)
    {
        if (args.Shape == null)
        {
            CurrentRemixCallout = null;
            return;
        }

        CalloutConverter.RemixCalloutFileToShapeMap.TryGetValue(args.Shape, out string? shapeFromMap);
        // This assignment can itself call ChangeCalloutType when the match differs from the
        // current shape.
        CurrentRemixCallout = RemixCalloutInfoProvider.RemixShapesWithText.FirstOrDefault((remixCallout) =>
        {
            return remixCallout.CalloutShape == shapeFromMap;
        });
    }
    #endregion
}
