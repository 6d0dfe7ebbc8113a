/*
 * Keeps the panel's editable state for a remix callout's shape, fill and border, and sends each
 * user edit to the shared properties panel as a REMIX change. Each editable property stores its
 * value and, when SetProperty reports a change, passes the new value to _propertiesPanel, often
 * with a setter from _getPropertySetterProvider. UpdateRemixShapeSectionProperties loads a whole
 * selection snapshot through those same public setters, so a loaded value that differs from the
 * stored one is also sent back to the panel. Six revertable flags feed the aggregate
 * IsRemixShapeRevertable, and the revert commands pass the relevant property types back to
 * _propertiesPanel.
 */
using InteropDependencies.PropertiesPanel;
using System;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.ViewModel;
using Theming.PickerControl;
using System.Windows.Media;
using WPFCommonFiles.DataTypes;
using InteropDependencies.Annotations;
using System.Collections.Generic;
using System.Windows.Input;
using InteropDependencies.Project;
using WPFPropertiesPanel.Presets;
using Theming.Colors;
using RemixShapeEventArgs = WPFCommonFiles.RemixShapeEventArgs;
using CalloutPropertyType = InteropDependencies.Annotations.CalloutPropertyType;
using CalloutType = InteropDependencies.Annotations.CalloutType;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.Annotations
{
    /// <summary>
    /// Acts as the view model for the remix-shape section and exposes the command combiner,
    /// selection state, theme picker and preset view model to the view through get-only properties
    /// set in the constructor.
    /// </summary>
    public class RemixShapeViewModel : ViewModelBase, IRemixShapeViewModel, IControlCommandCombinerProvider
    {
        /// <summary>
        /// Receives every change and revert for CalloutType.REMIX; none of the setters or commands
        /// update the callout without it.
        /// </summary>
        private readonly IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Supplies a fresh setter on each change, using the AnnotationForeground category for
        /// edits and GetRevertPropertySetter for reverts.
        /// </summary>
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        /// <summary>
        /// Built once in the constructor by the theme picker factory;
        /// UpdateRemixShapeSectionProperties refreshes it when it is a
        /// PropertiesPanelThemePickerViewModel.
        /// </summary>
        public IThemePickerViewModel CalloutPropertiesPanelThemePickerViewModel { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }

        public IControlCommandCombiner ControlCommandCombiner { get; }

        public ICalloutSelectionStateViewModel CalloutSelectionStateViewModel { get; }

        public ITimelineSelectionState TimelineSelectionState { get; }

        /// <summary>
        /// Starts as true, so both swatches are visible until the first selection update sets them
        /// from the indeterminate flags.
        /// </summary>
        private bool _showRemixShapeFillColorSwatch = true;
        public bool ShowRemixShapeFillColorSwatch
        {
            get => _showRemixShapeFillColorSwatch;
            set => SetProperty(ref _showRemixShapeFillColorSwatch, value);
        }

        private bool _showRemixShapeBorderColorSwatch = true;
        public bool ShowRemixShapeBorderColorSwatch
        {
            get => _showRemixShapeBorderColorSwatch;
            set => SetProperty(ref _showRemixShapeBorderColorSwatch, value);
        }

        /// <summary>
        /// Held only for the view; no member of this class reads it.
        /// </summary>
        public IPresetableAnnotationViewModel PresetableAnnotationViewModel { get; }

        #region Shape Section
        private WPFPropertiesPanel.ViewModel.CalloutShapeComboBoxItem _currentRemixShape;
        /// <summary>
        /// Holds the shape chosen in the combo box, matched by UpdateCurrentRemixShape against
        /// RemixCalloutInfoProvider.RemixShapes.
        /// </summary>
        public WPFPropertiesPanel.ViewModel.CalloutShapeComboBoxItem CurrentRemixShape
        {
            get
            {
                return _currentRemixShape;
            }
            set
            {
                // The callout type changes only when SetProperty reports a new value, so selecting
                // the current item again sends nothing.
                if (SetProperty(ref _currentRemixShape, value, nameof(CurrentRemixShape)))
                {
                    // Clearing the shape to null, as UpdateCurrentRemixShape does for an empty
                    // shape name, changes nothing on the panel. A non-null shape is mapped back to
                    // its file name before being sent with the "remix" argument.
                    if (_currentRemixShape != null)
                    {
                        _propertiesPanel.ChangeCalloutType(
                            CalloutType.REMIX,
                            CalloutConverter.RemixCalloutShapeToFileMap[_currentRemixShape.CalloutShape],
                            "remix");
                    }
                }
            }
        }

        /// <summary>
        /// For Remixable callout types
        /// </summary>
        private bool _isRemixShapeShapeRevertable;
        public bool IsRemixShapeShapeRevertable
        {
            get => _isRemixShapeShapeRevertable;
            set
            {
                // Raising the aggregate name lets bindings on IsRemixShapeRevertable update,
                // because that property has no field and no setter of its own.
                if (SetProperty(ref _isRemixShapeShapeRevertable, value, nameof(IsRemixShapeShapeRevertable)))
                {
                    OnPropertyChanged(nameof(IsRemixShapeRevertable));
                }
            }
        }

        /// <summary>
        /// For Remixable callout types
        /// </summary>
        private ICommand _revertRemixShapeShapeCommand;
        /// <summary>
        /// Created once on first access and reused after that; CanExecute is always true, so the
        /// button stays enabled whatever the flag says.
        /// </summary>
        public ICommand RevertRemixShapeShapeCommand => _revertRemixShapeShapeCommand ??
                    (_revertRemixShapeShapeCommand = new RelayCommand(
                        () =>
                        {
                            _propertiesPanel.RevertCalloutShape(CalloutType.REMIX);
                        },
                        () =>
                        {
                            return true;
                        }));

        #endregion Shape Section

        #region Fill Section
        /// <summary>
        /// For Remixable callout types
        /// </summary>
        private RemixCalloutFillStyle _currentRemixShapeFillStyle;
        /// <summary>
        /// The chosen fill style is sent as the string that CalloutConverter.FillStyleToString
        /// produces for Remix_FillStyle; no property setter is passed for style changes.
        /// </summary>
        public RemixCalloutFillStyle CurrentRemixShapeFillStyle
        {
            get
            {
                return _currentRemixShapeFillStyle;
            }
            set
            {
                if (SetProperty(ref _currentRemixShapeFillStyle, value, nameof(CurrentRemixShapeFillStyle)))
                {
                    _propertiesPanel.ChangeCalloutStringPropertyValue(
                        CalloutType.REMIX,
                        PropertyType.Remix_FillStyle,
                        CalloutConverter.FillStyleToString(_currentRemixShapeFillStyle));
                }
            }
        }

        private Color _remixShapeFillColor;
        /// <summary>
        /// A user colour change goes to the FillColor callout property together with a new
        /// AnnotationForeground setter.
        /// </summary>
        public Color RemixShapeFillColor
        {
            get => _remixShapeFillColor;
            set
            {
                if (SetProperty(ref _remixShapeFillColor, value, nameof(RemixShapeFillColor)))
                {
                    _propertiesPanel.ChangeAnnotationColorProperty(
                        CalloutType.REMIX,
                        CalloutPropertyType.FillColor,
                        _remixShapeFillColor,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.AnnotationForeground));
                }
            }
        }

        /// <summary>
        /// For Remixable callout types
        /// </summary>
        private bool _isRemixShapeFillColorRevertable;
        /// <summary>
        /// Backed by the field named _isRemixShapeFillColorRevertable; RevertRemixShape reads this
        /// flag to decide whether the fill colour property types are reverted.
        /// </summary>
        public bool IsRemixShapeFillRevertable
        {
            get => _isRemixShapeFillColorRevertable;
            set
            {
                if (SetProperty(ref _isRemixShapeFillColorRevertable, value, nameof(IsRemixShapeFillRevertable)))
                {
                    OnPropertyChanged(nameof(IsRemixShapeRevertable));
                }
            }
        }

        /// <summary>
        /// For Remixable callout types
        /// </summary>
        private ICommand _revertRemixShapeFillColorCommand;
        /// <summary>
        /// Reverts every type in PropertyComponentsProvider.FillColorPropertyTypes together, so
        /// fill colour is handled as a group and not as a single property.
        /// </summary>
        public ICommand RevertRemixShapeFillColorCommand => _revertRemixShapeFillColorCommand ??
            (_revertRemixShapeFillColorCommand = new RelayCommand(
                () =>
                {
                    _propertiesPanel.RevertCalloutSectionPropertyValues(PropertyComponentsProvider.FillColorPropertyTypes, CalloutType.REMIX, _getPropertySetterProvider.GetRevertPropertySetter());
                },
                () =>
                {
                    return true;
                }));


        private double _remixShapeFillOpacity;
        /// <summary>
        /// The view value is on a 0 to 100 scale, and the setter divides it by 100 before sending
        /// it; for example, 40 is sent to Remix_FillOpacity as 0.4.
        /// </summary>
        public double RemixShapeFillOpacity
        {
            get => _remixShapeFillOpacity;
            set
            {
                if (SetProperty(ref _remixShapeFillOpacity, value, nameof(RemixShapeFillOpacity)))
                {
                    _propertiesPanel.ChangeAnnotationDoubleProperty(
                        CalloutType.REMIX,
                        PropertyType.Remix_FillOpacity,
                        _remixShapeFillOpacity / 100,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.AnnotationForeground));
                }
            }
        }

        /// <summary>
        /// For Remixable callout types
        /// </summary>
        private bool _isRemixShapeFillOpacityRevertable;
        /// <summary>
        /// Set from args.IsFillOpacityRevertable during a selection update, and it also raises the
        /// aggregate change.
        /// </summary>
        public bool IsRemixShapeFillOpacityRevertable
        {
            get => _isRemixShapeFillOpacityRevertable;
            set
            {
                if (SetProperty(ref _isRemixShapeFillOpacityRevertable, value, nameof(IsRemixShapeFillOpacityRevertable)))
                {
                    OnPropertyChanged(nameof(IsRemixShapeRevertable));
                }
            }
        }

        /// <summary>
        /// For Remixable callout types
        /// </summary>
        private ICommand _RevertRemixShapeFillOpacityCommand;
        /// <summary>
        /// Reverts only Remix_FillOpacity, unlike the fill colour command, which reverts a list of
        /// types.
        /// </summary>
        public ICommand RevertRemixShapeFillOpacityCommand => _RevertRemixShapeFillOpacityCommand ??
            (_RevertRemixShapeFillOpacityCommand = new RelayCommand(
                () =>
                {
                    _propertiesPanel.RevertCalloutSectionPropertyValue(PropertyType.Remix_FillOpacity, CalloutType.REMIX, _getPropertySetterProvider.GetRevertPropertySetter());
                },
                () =>
                {
                    return true;
                }));
        #endregion Fill Section

        #region Border Section
        /// <summary>
        /// For Remixable callout types
        /// </summary>
        private RemixCalloutStrokeStyle _currentRemixShapeStrokeStyle;
        /// <summary>
        /// Works like the fill style: the stroke style enum is converted to a string and sent as
        /// Remix_StrokeStyle.
        /// </summary>
        public RemixCalloutStrokeStyle CurrentRemixShapeStrokeStyle
        {
            get
            {
                return _currentRemixShapeStrokeStyle;
            }
            set
            {
                if (SetProperty(ref _currentRemixShapeStrokeStyle, value, nameof(CurrentRemixShapeStrokeStyle)))
                {
                    _propertiesPanel.ChangeCalloutStringPropertyValue(
                        CalloutType.REMIX,
                        PropertyType.Remix_StrokeStyle,
                        CalloutConverter.StrokeStyleToString(_currentRemixShapeStrokeStyle));
                }
            }
        }

        /// <summary>
        /// For Remixable callout types
        /// </summary>
        private Color _remixShapeBorderColor;
        /// <summary>
        /// Sent as the StrokeColor callout property, which is the border counterpart of the fill
        /// colour.
        /// </summary>
        public Color RemixShapeBorderColor
        {
            get => _remixShapeBorderColor;
            set
            {
                if (SetProperty(ref _remixShapeBorderColor, value, nameof(RemixShapeBorderColor)))
                {
                    _propertiesPanel.ChangeAnnotationColorProperty(
                        CalloutType.REMIX,
                        CalloutPropertyType.StrokeColor,
                        _remixShapeBorderColor,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.AnnotationForeground));
                }
            }
        }

        /// <summary>
        /// For Remixable callout types
        /// </summary>
        private bool _isRemixShapeBorderRevertable;
        /// <summary>
        /// Covers the border colour; when this flag is set, RevertRemixShape adds every type in
        /// BorderColorPropertyTypes.
        /// </summary>
        public bool IsRemixShapeBorderRevertable
        {
            get => _isRemixShapeBorderRevertable;
            set
            {
                if (SetProperty(ref _isRemixShapeBorderRevertable, value, nameof(IsRemixShapeBorderRevertable)))
                {
                    OnPropertyChanged(nameof(IsRemixShapeRevertable));
                }
            }
        }

        /// <summary>
        /// For Remixable callout types
        /// </summary>
        private ICommand _revertRemixShapeBorderCommand;
        /// <summary>
        /// Reverts the whole BorderColorPropertyTypes group in one call to the panel.
        /// </summary>
        public ICommand RevertRemixShapeBorderCommand => _revertRemixShapeBorderCommand ??
            (_revertRemixShapeBorderCommand = new RelayCommand(
                () =>
                {
                    _propertiesPanel.RevertCalloutSectionPropertyValues(PropertyComponentsProvider.BorderColorPropertyTypes, CalloutType.REMIX, _getPropertySetterProvider.GetRevertPropertySetter());
                },
                () =>
                {
                    return true;
                }));

        private double _remixShapeBorderThickness;
        /// <summary>
        /// Unlike the opacities, the thickness is sent without scaling, so 3 reaches
        /// Remix_StrokeThickness as 3.
        /// </summary>
        public double RemixShapeBorderThickness
        {
            get => _remixShapeBorderThickness;
            set
            {
                if (SetProperty(ref _remixShapeBorderThickness, value, nameof(RemixShapeBorderThickness)))
                {
                    _propertiesPanel.ChangeAnnotationDoubleProperty(
                        CalloutType.REMIX,
                        PropertyType.Remix_StrokeThickness,
                        _remixShapeBorderThickness,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.AnnotationForeground));
                }
            }
        }

        /// <summary>
        /// For Remixable callout types
        /// </summary>
        private bool _isRemixShapeBorderThicknessRevertable;
        public bool IsRemixShapeBorderThicknessRevertable
        {
            get => _isRemixShapeBorderThicknessRevertable;
            set
            {
                if (SetProperty(ref _isRemixShapeBorderThicknessRevertable, value, nameof(IsRemixShapeBorderThicknessRevertable)))
                {
                    OnPropertyChanged(nameof(IsRemixShapeRevertable));
                }
            }
        }

        /// <summary>
        /// For Remixable callout types
        /// </summary>
        private ICommand _RevertRemixShapeBorderThicknessCommand;
        /// <summary>
        /// Reverts Remix_StrokeThickness alone, using the revert setter.
        /// </summary>
        public ICommand RevertRemixShapeBorderThicknessCommand => _RevertRemixShapeBorderThicknessCommand ??
            (_RevertRemixShapeBorderThicknessCommand = new RelayCommand(
                () =>
                {
                    _propertiesPanel.RevertCalloutSectionPropertyValue(PropertyType.Remix_StrokeThickness, CalloutType.REMIX, _getPropertySetterProvider.GetRevertPropertySetter());
                },
                () =>
                {
                    return true;
                }));

        private double _remixShapeBorderOpacity;
        /// <summary>
        /// Divided by 100 like the fill opacity, so 100 is sent to Remix_StrokeOpacity as 1.
        /// </summary>
        public double RemixShapeBorderOpacity
        {
            get => _remixShapeBorderOpacity;
            set
            {
                if (SetProperty(ref _remixShapeBorderOpacity, value, nameof(RemixShapeBorderOpacity)))
                {
                    _propertiesPanel.ChangeAnnotationDoubleProperty(
                        CalloutType.REMIX,
                        PropertyType.Remix_StrokeOpacity,
                        _remixShapeBorderOpacity / 100,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.AnnotationForeground));
                }
            }
        }

        /// <summary>
        /// For Remixable callout types
        /// </summary>
        private double _remixShapeCornerRadius;
        /// <summary>
        /// Sent unscaled as Remix_CornerRadius. It has no revertable flag or revert command in this
        /// class, and IsRemixShapeRevertable does not read it.
        /// </summary>
        public double RemixShapeCornerRadius
        {
            get => _remixShapeCornerRadius;
            set
            {
                if (SetProperty(ref _remixShapeCornerRadius, value, nameof(RemixShapeCornerRadius)))
                {
                    _propertiesPanel.ChangeAnnotationDoubleProperty(
                        CalloutType.REMIX,
                        PropertyType.Remix_CornerRadius,
                        _remixShapeCornerRadius,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.AnnotationForeground));
                }
            }
        }

        /// <summary>
        /// For Remixable callout types
        /// </summary>
        private bool _isRemixShapeBorderOpacityRevertable;
        /// <summary>
        /// The getter returns the stored flag; the setter also raises the aggregate change for
        /// IsRemixShapeRevertable.
        /// </summary>
        public bool IsRemixShapeBorderOpacityRevertable
        {
            get => _isRemixShapeBorderOpacityRevertable;
            set
            {
                if (SetProperty(ref _isRemixShapeBorderOpacityRevertable, value, nameof(IsRemixShapeBorderOpacityRevertable)))
                {
                    OnPropertyChanged(nameof(IsRemixShapeRevertable));
                }
            }
        }

        /// <summary>
        /// For Remixable callout types
        /// </summary>
        private ICommand _revertRemixShapeBorderOpacityCommand;
        /// <summary>
        /// Reverts only Remix_StrokeOpacity; border colour and thickness each have their own
        /// command.
        /// </summary>
        public ICommand RevertRemixShapeBorderOpacityCommand => _revertRemixShapeBorderOpacityCommand ??
            (_revertRemixShapeBorderOpacityCommand = new RelayCommand(
                () =>
                {
                    _propertiesPanel.RevertCalloutSectionPropertyValue(PropertyType.Remix_StrokeOpacity, CalloutType.REMIX, _getPropertySetterProvider.GetRevertPropertySetter());
                },
                () =>
                {
                    return true;
                }));
        #endregion Border Section

        /// <summary>
        /// For Remixable callout types
        /// </summary>
        public bool IsRemixShapeRevertable => IsRemixShapeShapeRevertable || IsRemixShapeFillRevertable || IsRemixShapeFillOpacityRevertable || IsRemixShapeBorderRevertable || IsRemixShapeBorderThicknessRevertable ||
            IsRemixShapeBorderOpacityRevertable;

        /// <summary>
        /// For Remixable callout types
        /// </summary>
        private ICommand _revertRemixShapeCommand;
        /// <summary>
        /// Reverts every section whose flag is currently set in a single RevertCallout call; it is
        /// created lazily, and CanExecute always returns true.
        /// </summary>
        public ICommand RevertRemixShapeCommand => _revertRemixShapeCommand ??
            (_revertRemixShapeCommand = new RelayCommand(
                () =>
                {
                    RevertRemixShape();
                },
                () =>
                {
                    return true;
                }));

        /// <summary>
        /// Every dependency is required: a null argument throws ArgumentNullException before the
        /// object can be used.
        /// </summary>
        public RemixShapeViewModel(IPropertiesPanel propertiesPanel, IGetPropertySetterProvider getPropertySetterProvider, IThemePickerFactory themePickerFactory, IThemeColorPaletteFactory themeColorPaletteFactory, IControlCommandCombiner controlCommandCombiner, ICalloutSelectionStateViewModel calloutSelectionStateViewModel, ITimelineSelectionState timelineSelectionState, IPresetableAnnotationViewModel presetableAnnotationViewModel)
        {
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
            CalloutSelectionStateViewModel = calloutSelectionStateViewModel ?? throw new ArgumentNullException(nameof(calloutSelectionStateViewModel));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            PresetableAnnotationViewModel = presetableAnnotationViewModel ?? throw new ArgumentNullException(nameof(presetableAnnotationViewModel));

            // The picker factory is used only here, to build the callout theme picker, and is not
            // stored.
            if (themePickerFactory == null) { throw new ArgumentNullException(nameof(themePickerFactory)); }
            CalloutPropertiesPanelThemePickerViewModel = themePickerFactory.CreateCalloutThemePicker();
        }

        /// <summary>
        /// Reads the revertable flags at call time, so it reverts whatever the most recent
        /// selection update or flag assignment reported.
        /// </summary>
        private void RevertRemixShape()
        {
            //recreate the list of properties that can be reverted
            bool shapeGroupRevertable = IsRemixShapeShapeRevertable;
            // The shape flag is passed on as a separate bool, so this list can be empty when only
            // the shape is revertable.
            List<PropertyType> propertiesToRevertList = new List<PropertyType>();

            // For example, if the fill and border thickness flags are set, the list holds the
            // FillColorPropertyTypes entries followed by Remix_StrokeThickness.
            if (IsRemixShapeFillRevertable)
            {
                propertiesToRevertList.AddRange(PropertyComponentsProvider.FillColorPropertyTypes);
            }
            if (IsRemixShapeFillOpacityRevertable)
            {
                propertiesToRevertList.Add(PropertyType.Remix_FillOpacity);
            }
            if (IsRemixShapeBorderRevertable)
            {
                propertiesToRevertList.AddRange(PropertyComponentsProvider.BorderColorPropertyTypes);
            }
            if (IsRemixShapeBorderOpacityRevertable)
            {
                propertiesToRevertList.Add(PropertyType.Remix_StrokeOpacity);
            }
            if (IsRemixShapeBorderThicknessRevertable)
            {
                propertiesToRevertList.Add(PropertyType.Remix_StrokeThickness);
            }

            // All gathered types go to the panel in one call with a single revert setter, and the
            // callout type is given as REMIX.
            _propertiesPanel.RevertCallout(shapeGroupRevertable, propertiesToRevertList, _getPropertySetterProvider.GetRevertPropertySetter(), CalloutType.REMIX);
        }

        /// <summary>
        /// Copies one selection snapshot into the view model. Each assignment goes through a public
        /// setter, so it raises change notifications and, when the value differs, also calls the
        /// matching _propertiesPanel method.
        /// </summary>
        public void UpdateRemixShapeSectionProperties(RemixShapeEventArgs args)
        {
            // The shape is resolved first, before the colours, flags and styles are assigned.
            UpdateCurrentRemixShape(args);
            // Each swatch shows only while the selection holds a single colour.
            ShowRemixShapeFillColorSwatch = !args.FillColorIsIndeterminate;
            // Opacity values from args are stored as they are, and the setter then sends them
            // divided by 100.
            RemixShapeFillColor = args.FillColor;
            RemixShapeFillOpacity = args.FillOpacity;
            RemixShapeBorderColor = args.BorderColor;
            RemixShapeBorderOpacity = args.BorderOpacity;
            ShowRemixShapeBorderColorSwatch = !args.BorderColorIsIndeterminate;
            // The thickness is taken as it is, so a fractional value such as 2.7 is kept.
            RemixShapeBorderThickness = args.BorderThickness;
            RemixShapeCornerRadius = args.CornerRadius;

            // The six flags are assigned one by one. Each assignment that changes its flag raises
            // IsRemixShapeRevertable again, so the aggregate settles on the OR of all six.
            IsRemixShapeShapeRevertable = args.IsShapeRevertable;
            IsRemixShapeFillRevertable = args.FillRevertable;
            IsRemixShapeFillOpacityRevertable = args.IsFillOpacityRevertable;
            IsRemixShapeBorderRevertable = args.IsBorderRevertable;
            IsRemixShapeBorderThicknessRevertable = args.IsBorderThicknessRevertable;
            IsRemixShapeBorderOpacityRevertable = args.IsBorderOpacityRevertable;

            // The style strings are converted back to enums here; a changed value goes out again
            // through ChangeCalloutStringPropertyValue.
            CurrentRemixShapeFillStyle = CalloutConverter.StringToFillStyle(args.FillStyle);
            CurrentRemixShapeStrokeStyle = CalloutConverter.StringToStrokeStyle(args.BorderStyle);

            // The picker refreshes only when it is the concrete
            // PropertiesPanelThemePickerViewModel; other picker types get no update call.
            if(CalloutPropertiesPanelThemePickerViewModel is PropertiesPanelThemePickerViewModel propertiesPanelPicker)
            {
                propertiesPanelPicker.UpdateUI();
            }
        }

        /// <summary>
        /// Turns the callout's shape file name into one of the known combo box items.
        /// </summary>
        private void UpdateCurrentRemixShape(RemixShapeEventArgs args)
        {
            // Both a null and an empty name clear the selection, and the null guard in the
            // CurrentRemixShape setter then keeps the panel from being changed.
            if(string.IsNullOrEmpty(args.Shape))
            {
                CurrentRemixShape = null;
                return;
            }

            // The TryGetValue result is not checked: when the file name is not in the map, shape
            // takes its default value and the loop looks for a match against that.
            CalloutConverter.RemixCalloutFileToShapeMap.TryGetValue(args.Shape, out string shape);
            // Only items in RemixCalloutInfoProvider.RemixShapes can be selected. When none
            // matches, CurrentRemixShape keeps its earlier value.
            foreach (var validShape in RemixCalloutInfoProvider.RemixShapes)
            {
                // The first item whose CalloutShape equals the mapped name wins. Assigning it
                // triggers the setter, which maps the name back to a file and calls
                // ChangeCalloutType if the item differs from the current one.
                if (validShape.CalloutShape == shape)
                {
                    CurrentRemixShape = validShape;
                    return;
                }
            }
        }
    }
}
