/*
 * Keeps the properties-panel state for connector callout lines (style, border thickness, color,
 * opacity, curve shape and both line ends) and sends each edit to the injected properties panel.
 * Most setters store the value through SetProperty and, only when it changed, call a Change method
 * on the panel with a setter the provider gives for the current category. Revert commands instead
 * pass the provider's revert setter to the panel's revert methods.
 * UpdateRemixLineSectionProperties loads a whole snapshot from event args through the same public
 * setters, so any value that differs from the held one is also sent back to the panel. Four
 * revertable flags feed the combined IsRemixLineRevertable and choose what RevertRemixLine resets.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Presets;
using WPFSharedFiles.Extensions;


namespace WPFPropertiesPanel.Annotations
{
    public class RemixArrowAndLineViewModel : ViewModelBase, IRemixArrowAndLineViewModel, IControlCommandCombinerProvider
    {
        #region Private Members
        private readonly WPFCommonFiles.Interfaces.IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Starts as false; the setter accepts null but sends nothing to the panel for it.
        /// </summary>
        private bool? _isBezierCurve = false;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        private InteropDependencies.Annotations.CalloutStyle _remixLineStyle;
        private double _remixLineBorderThickness;
        private System.Windows.Input.ICommand _revertRemixLineBorderThicknessCommand;

        private System.Windows.Media.Color _remixLineBorderColor;
        /// <summary>
        /// Starts shown and is hidden only when an update reports the border color as
        /// indeterminate.
        /// </summary>
        private bool _showRemixLineBorderColorSwatch = true;
        private System.Windows.Input.ICommand _revertRemixLineBorderCommand;

        private double _remixLineBorderOpacity;
        private System.Windows.Input.ICommand _revertRemixLineBorderOpacityCommand;

        private WPFCommonFiles.DataTypes.RemixCalloutStrokeStyle _currentRemixLineRemixStrokeStyle;
        private WPFCommonFiles.DataTypes.RemixLineEnds _currentRemixLineLeftEnd;
        private WPFCommonFiles.DataTypes.RemixLineEnds _currentRemixLineRightEnd;

        /// <summary>
        /// These four flags are combined by IsRemixLineRevertable and decide which property types
        /// RevertRemixLine collects.
        /// </summary>
        private bool _isRemixLineStyleRevertable;
        private bool _isRemixLineBorderThicknessRevertable;
        private bool _isRemixLineBorderColorRevertable;
        private bool _isRemixLineBorderOpacityRevertable;

        private System.Windows.Input.ICommand _revertRemixLineStyleCommand;
        private System.Windows.Input.ICommand _revertRemixLineCommand;
        #endregion

        #region Constructors
        /// <summary>
        /// Every dependency except the theme picker factory is stored in a field or read-only
        /// property. The factory is used only once, to create the theme picker, so it is
        /// null-checked on its own before that call. A null argument throws ArgumentNullException
        /// before the picker is created.
        /// </summary>
        public RemixArrowAndLineViewModel(WPFCommonFiles.Interfaces.IPropertiesPanel propertiesPanel,
             IGetPropertySetterProvider getPropertySetterProvider,
            Theming.PickerControl.IThemePickerFactory themePickerFactory,
            Theming.Colors.IThemeColorPaletteFactory themeColorPaletteFactory,
            InteropDependencies.Project.IControlCommandCombiner controlCommandCombiner ,
            ICalloutSelectionStateViewModel calloutSelectionStateViewModel ,
            ITimelineSelectionState timelineSelectionState,
            WPFPropertiesPanel.Presets.IPresetableAnnotationViewModel presetableAnnotationViewModel)
        {

            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
            CalloutSelectionStateViewModel = calloutSelectionStateViewModel ?? throw new ArgumentNullException(nameof(calloutSelectionStateViewModel));
            TimelineSelectionState = timelineSelectionState ?? throw new ArgumentNullException(nameof(timelineSelectionState));
            PresetableAnnotationViewModel = presetableAnnotationViewModel ?? throw new ArgumentNullException(nameof(presetableAnnotationViewModel));

            if (themePickerFactory == null) { throw new ArgumentNullException(nameof(themePickerFactory)); }

            CalloutPropertiesPanelThemePickerViewModel = themePickerFactory.CreateCalloutThemePicker();
        }
        #endregion

        #region Commands
        public InteropDependencies.Annotations.CalloutStyle RemixLineStyle
        {
            get
            {
                return _remixLineStyle;
            }
            set
            {
                // A changed style only refreshes bindings on AvailableRemixLineEnds; unlike the
                // other value setters, nothing is sent to the panel here.
                if (SetProperty(ref _remixLineStyle, value))
                {
                    OnPropertyChanged("AvailableRemixLineEnds");
                }
            }
        }

        public double RemixLineBorderThickness
        {
            get
            {
                return _remixLineBorderThickness;
            }
            set
            {
                // Assigning the value already held is a no-op, so the panel hears only real
                // changes.
                if (SetProperty(ref _remixLineBorderThickness, value))
                {
                    _propertiesPanel.ChangeAnnotationDoubleProperty(InteropDependencies.Annotations.CalloutType.Connector,
                    InteropDependencies.PropertiesPanel.PropertyType.RemixLineBorderThickness,
                    _remixLineBorderThickness,
                    _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Current));
                }
            }
        }

        public System.Nullable<bool> IsBezierCurve
        {
            get
            {
                return _isBezierCurve;
            }
            set
            {
                if (SetProperty(ref _isBezierCurve, value))
                {
                    // Null is stored and announced but has no tension number, so the panel is left
                    // as it was.
                    if (!value.HasValue)
                    {
                        return;
                    }
                    // True maps to tension 2 and false to 0; for example, IsBezierCurve = true
                    // sends 2 as RemixLineTension on the Connector type.
                    _propertiesPanel.ChangeAnnotationDoubleProperty(InteropDependencies.Annotations.CalloutType.Connector,
                    InteropDependencies.PropertiesPanel.PropertyType.RemixLineTension,
                    (value.Value ? 2 : 0),
                    _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Current));
                }
            }
        }

        public System.Windows.Input.ICommand RevertRemixLineBorderThicknessCommand
        {
            get
            {
                // The command is built on first read and cached in the field, so later reads
                // return the same instance; its can-execute check is always true.
                return _revertRemixLineBorderThicknessCommand
                    ?? (_revertRemixLineBorderThicknessCommand = new RelayCommand(() =>
                    {
                        // Resets only the border thickness of the connector; the other line
                        // properties stay as they are.
                        _propertiesPanel.RevertCalloutSectionPropertyValue(
                            InteropDependencies.PropertiesPanel.PropertyType.RemixLineBorderThickness,
                            InteropDependencies.Annotations.CalloutType.Connector,
                            _getPropertySetterProvider.GetRevertPropertySetter());
                    },
                    () => { return true; }));
            }
        }
 
        public System.Windows.Media.Color RemixLineBorderColor
        {
            get
            {
                return _remixLineBorderColor;
            }
            set
            {
                if (SetProperty(ref _remixLineBorderColor, value))
                {
                    // Sends the color through the color-specific panel call, keyed by
                    // CalloutPropertyType.BorderColor instead of a PropertiesPanel PropertyType.
                    _propertiesPanel.ChangeAnnotationColorProperty(InteropDependencies.Annotations.CalloutType.Connector,
                        InteropDependencies.Annotations.CalloutPropertyType.BorderColor,
                        _remixLineBorderColor
                        , _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Current));
                }
            }
        }

        public bool ShowRemixLineBorderColorSwatch
        {
            get
            {
                return _showRemixLineBorderColorSwatch;
            }
            set
            {
                // Only drives the view; no panel call is made when it changes.
                SetProperty(ref _showRemixLineBorderColorSwatch, value);
            }
        }

        public System.Windows.Input.ICommand RevertRemixLineBorderCommand
        {
            get
            {
                return _revertRemixLineBorderCommand
                    ?? (_revertRemixLineBorderCommand = new RelayCommand(() =>
                    {
                        // Resets every property type in RemixLineData.ColorPropertyTypes in one
                        // call.
                        _propertiesPanel.RevertCalloutSectionPropertyValues(
                            RemixLineData.ColorPropertyTypes,
                            InteropDependencies.Annotations.CalloutType.Connector,
                            _getPropertySetterProvider.GetRevertPropertySetter());
                    },
                    () => { return true; }));
            }
        }

        public double RemixLineBorderOpacity
        {
            get
            {
                return _remixLineBorderOpacity;
            }
            set
            {
                if (SetProperty(ref _remixLineBorderOpacity, value))
                {
                    // The view model holds opacity on a 0–100 scale while the panel receives a
                    // fraction: 75 is sent as 0.75. The division is in double, so 33 gives 0.33,
                    // not 0.
                    _propertiesPanel.ChangeAnnotationDoubleProperty(
                        InteropDependencies.Annotations.CalloutType.Connector,
                        InteropDependencies.PropertiesPanel.PropertyType.RemixLineBorderOpacity,
                        _remixLineBorderOpacity / 100,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.Current));
                }
            }
        }

        public System.Windows.Input.ICommand RevertRemixLineBorderOpacityCommand
        {
            get
            {
                return _revertRemixLineBorderOpacityCommand
                    ?? (_revertRemixLineBorderOpacityCommand = new RelayCommand(() =>
                    {
                        // Resets only the border opacity of the connector.
                        _propertiesPanel.RevertCalloutSectionPropertyValue(
                            InteropDependencies.PropertiesPanel.PropertyType.RemixLineBorderOpacity,
                            InteropDependencies.Annotations.CalloutType.Connector,
                            _getPropertySetterProvider.GetRevertPropertySetter());
                    },
                    () => { return true; }));
            }
        }

        public WPFCommonFiles.DataTypes.RemixCalloutStrokeStyle CurrentRemixLineRemixStrokeStyle
        {
            get
            {
                return _currentRemixLineRemixStrokeStyle;
            }

            set
            {
                // This setter compares by hand instead of using SetProperty, and the panel gets
                // the style as a string from CalloutConverter.StrokeStyleToString.
                if (_currentRemixLineRemixStrokeStyle != value)
                {
                    _currentRemixLineRemixStrokeStyle = value;
                    _propertiesPanel.ChangeCalloutStringPropertyValue(
                        InteropDependencies.Annotations.CalloutType.Connector,
                        InteropDependencies.PropertiesPanel.PropertyType.RemixLineBorderStyle,
                        WPFCommonFiles.DataTypes.CalloutConverter.StrokeStyleToString(_currentRemixLineRemixStrokeStyle));
                }
                // Raised on every assignment, changed or not, unlike the SetProperty-based
                // setters.
                OnPropertyChanged("CurrentRemixLineRemixStrokeStyle");
            }
        }

        public WPFCommonFiles.DataTypes.RemixLineEnds CurrentRemixLineLeftEnd
        {
            get
            {
                return _currentRemixLineLeftEnd;
            }
            set
            {
                // The left end is sent as RemixLineAnchorStyle, while the right end below is sent
                // as RemixLineTailStyle.
                if (_currentRemixLineLeftEnd != value)
                {
                    _currentRemixLineLeftEnd = value;
                    _propertiesPanel.ChangeCalloutStringPropertyValue(
                        InteropDependencies.Annotations.CalloutType.Connector,
                        InteropDependencies.PropertiesPanel.PropertyType.RemixLineAnchorStyle,
                        WPFCommonFiles.DataTypes.CalloutConverter.LineEndToString(_currentRemixLineLeftEnd));
                }
                // Raised on every assignment, even when the value did not change.
                OnPropertyChanged("CurrentRemixLineLeftEnd");
            }
        }

        public WPFCommonFiles.DataTypes.RemixLineEnds CurrentRemixLineRightEnd
        {
            get
            {
                return _currentRemixLineRightEnd;
            }
            set
            {
                if (_currentRemixLineRightEnd != value)
                {
                    _currentRemixLineRightEnd = value;
                    // The right end is converted with the same LineEndToString as the left end.
                    _propertiesPanel.ChangeCalloutStringPropertyValue(
                        InteropDependencies.Annotations.CalloutType.Connector,
                        InteropDependencies.PropertiesPanel.PropertyType.RemixLineTailStyle,
                        WPFCommonFiles.DataTypes.CalloutConverter.LineEndToString(_currentRemixLineRightEnd));
                }
                // Raised on every assignment, even when the value did not change.
                OnPropertyChanged("CurrentRemixLineRightEnd");
            }
        }

        public bool IsRemixLineStyleRevertable
        {
            get
            {
                return _isRemixLineStyleRevertable;
            }
            set
            {
                // IsRemixLineRevertable is computed from all four flags, so each flag setter
                // announces it when the flag changes.
                if (SetProperty(ref _isRemixLineStyleRevertable, value))
                {
                    OnPropertyChanged("IsRemixLineRevertable");
                }
            }
        }

        public bool IsRemixLineBorderThicknessRevertable
        {
            get
            {
                return _isRemixLineBorderThicknessRevertable;
            }
            set
            {
                if (SetProperty(ref _isRemixLineBorderThicknessRevertable, value))
                {
                    OnPropertyChanged("IsRemixLineRevertable");
                }
            }
        }

        public bool IsRemixLineBorderColorRevertable
        {
            get
            {
                return _isRemixLineBorderColorRevertable;
            }
            set
            {
                if (SetProperty(ref _isRemixLineBorderColorRevertable, value))
                {
                    OnPropertyChanged("IsRemixLineRevertable");
                }
            }
        }

        public bool IsRemixLineBorderOpacityRevertable
        {
            get
            {
                return _isRemixLineBorderOpacityRevertable;
            }
            set
            {
                if (SetProperty(ref _isRemixLineBorderOpacityRevertable, value))
                {
                    OnPropertyChanged("IsRemixLineRevertable");
                }
            }
        }

        /// <summary>
        /// True when any of the four flags is set. It has no setter, so its change notices come
        /// only from the four flag setters.
        /// </summary>
        public bool IsRemixLineRevertable
        {
            get
            {
                return IsRemixLineBorderOpacityRevertable ||
                    IsRemixLineBorderColorRevertable ||
                    IsRemixLineBorderThicknessRevertable ||
                    IsRemixLineStyleRevertable;
            }
        }

        public System.Windows.Input.ICommand RevertRemixLineStyleCommand
        {
            get
            {
                return _revertRemixLineStyleCommand
                    ?? (_revertRemixLineStyleCommand = new RelayCommand(() =>
                    {
                        // Resets every property type in RemixLineData.StylePropertyTypes.
                        _propertiesPanel.RevertCalloutSectionPropertyValues(
                            RemixLineData.StylePropertyTypes,
                            InteropDependencies.Annotations.CalloutType.Connector,
                            _getPropertySetterProvider.GetRevertPropertySetter());
                    },
                    () => { return true; }));
            }
        }

        public System.Windows.Input.ICommand RevertRemixLineCommand
        {
            get
            {
                return _revertRemixLineCommand
                    ?? (_revertRemixLineCommand = new RelayCommand(() =>
                    {
                        // Resets only the parts whose revertable flag is set at the time the
                        // command runs.
                        RevertRemixLine();
                    },
                    () => { return true; }));
            }
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Builds one list of property types from the four flags, then makes one RevertCallout call
        /// for the connector. If no flag is set, an empty list is still passed. Color draws from
        /// AnnotationComponentData.BorderColorProperties, and style draws from
        /// RemixLineData.StylePropertyTypes.
        /// </summary>
        private void RevertRemixLine()
        {
            var propertyTypes = new List<InteropDependencies.PropertiesPanel.PropertyType>();
            if (IsRemixLineBorderColorRevertable)
            {
                // AddRange is used because the color part covers a set of property types, while
                // opacity and thickness add a single type each.
                propertyTypes.AddRange(AnnotationComponentData.BorderColorProperties);
            }

            if (IsRemixLineBorderOpacityRevertable)
            {
                propertyTypes.Add(InteropDependencies.PropertiesPanel.PropertyType.RemixLineBorderOpacity);
            }

            if (IsRemixLineBorderThicknessRevertable)
            {
                propertyTypes.Add(InteropDependencies.PropertiesPanel.PropertyType.RemixLineBorderThickness);
            }

            if (IsRemixLineStyleRevertable)
            {
                propertyTypes.AddRange(RemixLineData.StylePropertyTypes);
            }

            // The list order follows the checks above: color, opacity, thickness, then style.
            _propertiesPanel.RevertCallout(false, propertyTypes, _getPropertySetterProvider.GetRevertPropertySetter(),
                InteropDependencies.Annotations.CalloutType.Connector);
        }
        #endregion

        #region IRemixArrowAndLineViewModel Members
        /// <summary>
        /// Created once in the constructor from the theme picker factory and never replaced.
        /// </summary>
        public Theming.PickerControl.IThemePickerViewModel CalloutPropertiesPanelThemePickerViewModel
        {
            get;
        }

        public Theming.Colors.IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }

        public InteropDependencies.Project.IControlCommandCombiner ControlCommandCombiner { get; }

        public ICalloutSelectionStateViewModel CalloutSelectionStateViewModel { get; }

        public ITimelineSelectionState TimelineSelectionState { get; }

        public IPresetableAnnotationViewModel PresetableAnnotationViewModel { get; }

        /// <summary>
        /// Copies a full snapshot from the args into the view model. The available lists are
        /// refilled before the current style and ends are set, so the bound lists already hold the
        /// new choices when the selections change. The revertable flags come last, and the theme
        /// picker is refreshed at the end.
        /// </summary>
        public void UpdateRemixLineSectionProperties(InteropDependencies.Annotations.RemixLineEventArgs args)
        {
            // These go through the public setters, so each value that differs from the held one is
            // also sent to the panel with the current-category setter.
            RemixLineBorderColor = args.BorderColor;
            // If this differs from the held value, the setter sends it to the panel divided by
            // 100.
            RemixLineBorderOpacity = args.BorderOpacity;
            // An indeterminate border color hides the swatch; a determinate one shows it.
            ShowRemixLineBorderColorSwatch = !args.BorderColorIsIndeterminate;
            // The thickness is taken as it is, so a fractional value such as 2.7 is kept.
            RemixLineBorderThickness = args.BorderThickness;
            // A null value is stored, but no tension is sent.
            IsBezierCurve = args.IsBezierCurve;

            AvailableRemixLineRemixStrokeStyles.Clear();
            // The stroke styles offered depend on args.Style, so a style change can shrink or grow
            // this list.
            AvailableRemixLineRemixStrokeStyles.AddRange(RemixLineDataIntersectionResolver.GetAvailableRemixStrokeStyles(args.Style));

            AvailableRemixLineEnds.Clear();
            AvailableRemixLineEnds.AddRange(RemixLineDataIntersectionResolver.GetAvailableRemixLineEnds(args.Style));

            // These setters raise PropertyChanged even when the converted value matches the held
            // one, so bindings always re-read the selection after the lists are refilled.
            CurrentRemixLineRemixStrokeStyle = CalloutConverter.StringToStrokeStyle(args.BorderStyle);
            CurrentRemixLineLeftEnd = CalloutConverter.StringToLineEnd(args.AnchorStyle);
            CurrentRemixLineRightEnd = CalloutConverter.StringToLineEnd(args.TailStyle);

            // Each flag that changes also announces IsRemixLineRevertable.
            IsRemixLineBorderOpacityRevertable = args.BorderOpacityIsRevertable;
            IsRemixLineBorderColorRevertable = args.BorderColorIsRevertable;
            IsRemixLineBorderThicknessRevertable = args.BorderThicknessIsRevertable;
            IsRemixLineStyleRevertable = args.LineStyleIsRevertable;

            (CalloutPropertiesPanelThemePickerViewModel as Theming.PickerControl.PropertiesPanelThemePickerViewModel)?.UpdateUI();
        }

        /// <summary>
        /// Both collections are created once and refilled in place, so bound views keep the same
        /// instances.
        /// </summary>
        public ObservableCollection<RemixCalloutStrokeStyle> AvailableRemixLineRemixStrokeStyles { get; } = new ObservableCollection<RemixCalloutStrokeStyle>();
        public ObservableCollection<RemixLineEnds> AvailableRemixLineEnds { get; } = new ObservableCollection<RemixLineEnds>();
        #endregion
    }
}
