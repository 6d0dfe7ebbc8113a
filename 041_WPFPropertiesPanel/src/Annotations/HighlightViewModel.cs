/*
 * Backs the highlight section: fill color, opacity and invert state for the Highlight callout,
 * with per-property and whole-section revert commands. Each setter forwards a changed value to the
 * properties panel, then raises change notification. UpdateHighlightCalloutSectionProperties loads
 * selection arguments through those same public setters, so a loaded value that differs from the
 * held one is also sent to the panel. The revertable flags from the arguments choose what
 * RevertHightlight includes.
 */
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;

using InteropDependencies.Annotations;
using InteropDependencies.Project;
using InteropDependencies.PropertiesPanel;
using Theming.Colors;
using WPFCommonFiles.DataTypes;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Presets;
using IPropertiesPanel = WPFCommonFiles.Interfaces.IPropertiesPanel;
using HighlightCalloutEventArgs = WPFCommonFiles.HighlightCalloutEventArgs;
using CalloutPropertyType = InteropDependencies.Annotations.CalloutPropertyType;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.Annotations
{
    public class HighlightViewModel : ViewModelBase
    {
        /// <summary>
        /// Exposed for bindings, and not used elsewhere in this class.
        /// </summary>
        public IControlCommandCombiner ControlCommandCombiner { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IPresetableAnnotationViewModel PresetableAnnotationViewModel { get; }
        public ICalloutSelectionStateViewModel CalloutSelectionStateViewModel { get; }
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        public HighlightViewModel(IControlCommandCombiner controlCommandCombiner,
                                  IThemeColorPaletteFactory themeColorPaletteFactory,
                                  IPresetableAnnotationViewModel presetableAnnotationViewModel,
                                  ICalloutSelectionStateViewModel calloutSelectionStateViewModel,
                                  IPropertiesPanel propertiesPanel,
                                  IGetPropertySetterProvider getPropertySetterProvider)
        {
            ControlCommandCombiner = controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
            ThemeColorPaletteFactory = themeColorPaletteFactory ?? throw new ArgumentNullException(nameof(themeColorPaletteFactory));
            PresetableAnnotationViewModel = presetableAnnotationViewModel ?? throw new ArgumentNullException(nameof(presetableAnnotationViewModel));
            CalloutSelectionStateViewModel = calloutSelectionStateViewModel ?? throw new ArgumentNullException(nameof(calloutSelectionStateViewModel));
            _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
            _getPropertySetterProvider = getPropertySetterProvider ?? throw new ArgumentNullException(nameof(getPropertySetterProvider));
        }

        /// <summary>
        /// Sent as the Body color of the Highlight callout whenever it changes.
        /// </summary>
        private Color _HighlightCalloutFillColor;
        public Color HighlightCalloutFillColor
        {
            get
            {
                return _HighlightCalloutFillColor;
            }
            set
            {
                // Equal colors are skipped, so reassigning the current color sends nothing.
                if (_HighlightCalloutFillColor != value)
                {
                    _HighlightCalloutFillColor = value;

                    _propertiesPanel.ChangeAnnotationColorProperty(
                        WPFCommonFiles.DataTypes.CalloutType.Highlight.ToInteropType(),
                        CalloutPropertyType.Body,
                        _HighlightCalloutFillColor,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.UISelection));

                    OnPropertyChanged(nameof(HighlightCalloutFillColor));
                }
            }
        }

        /// <summary>
        /// Starts true and is cleared when the selection's highlight color is indeterminate.
        /// HighlightCalloutFillColor still receives whatever color the arguments carry.
        /// </summary>
        private bool _ShowHighlightCalloutFillColorSwatch = true;
        public bool ShowHighlightCalloutFillColorSwatch
        {
            get
            {
                return _ShowHighlightCalloutFillColorSwatch;
            }
            set
            {
                SetProperty(ref _ShowHighlightCalloutFillColorSwatch, value);
            }
        }

        bool _IsHighlightFillColorRevertable = false;
        public bool IsHighlightFillColorRevertable
        {
            get { return _IsHighlightFillColorRevertable; }
            set { SetProperty(ref _IsHighlightFillColorRevertable, value); }
        }

        ICommand? _RevertHighlightFillColorCommand;
        public ICommand RevertHighlightFillColorCommand
        {
            get
            {
                // Reverts every fill color component in one call, regardless of
                // IsHighlightFillColorRevertable. The command is created once and is always
                // enabled.
                return _RevertHighlightFillColorCommand ??= new RelayCommand(() =>
                {
                    _propertiesPanel.RevertCalloutSectionPropertyValues(
                        PropertyComponentsProvider.FillColorPropertyTypes,
                        WPFCommonFiles.DataTypes.CalloutType.Highlight.ToInteropType(),
                        _getPropertySetterProvider.GetRevertPropertySetter());

                }, () => { return true; });
            }
        }

        /// <summary>
        /// Held on a percent scale and sent to the annotation as a fraction.
        /// </summary>
        private double _HighlightCalloutOpacity;
        public double HighlightCalloutOpacity
        {
            get
            {
                // The getter rounds, but the field keeps the raw value: after 42.6 is set,
                // bindings read 43 while 0.426 was sent. Math.Round rounds halves to even, so 42.5
                // reads as 42.
                return Math.Round(_HighlightCalloutOpacity);
            }
            set
            {
                // The comparison uses the unrounded field, so 42.6 after 42.4 still counts as a
                // change and is sent.
                if (_HighlightCalloutOpacity != value)
                {
                    _HighlightCalloutOpacity = value;

                    _propertiesPanel.ChangeAnnotationDoubleProperty(
                        WPFCommonFiles.DataTypes.CalloutType.Highlight.ToInteropType(),
                        PropertyType.Alpha,
                        _HighlightCalloutOpacity / 100,
                        _getPropertySetterProvider.GetPropertySetter(PropertyCategory.UISelection));

                    OnPropertyChanged(nameof(HighlightCalloutOpacity));
                }
            }
        }

        bool _IsHighlightCalloutOpacityRevertable = false;
        public bool IsHighlightCalloutOpacityRevertable
        {
            get { return _IsHighlightCalloutOpacityRevertable; }
            set { SetProperty(ref _IsHighlightCalloutOpacityRevertable, value); }
        }

        ICommand? _RevertHighlightCalloutOpacityCommand;
        public ICommand RevertHighlightCalloutOpacityCommand
        {
            get
            {
                return _RevertHighlightCalloutOpacityCommand ??= new RelayCommand(() =>
                {
                    // Reverts Alpha through RevertPropertyValue, which takes no callout type,
                    // unlike the other revert calls in this class.
                    _propertiesPanel.RevertPropertyValue(PropertyType.Alpha, _getPropertySetterProvider.GetRevertPropertySetter());
                }, () => { return true; });
            }
        }

        private bool? _InvertHighlight;
        public bool? InvertHighlight
        {
            get
            {
                return _InvertHighlight;
            }
            set
            {
                if (_InvertHighlight != value)
                {
                    _InvertHighlight = value;

                    // Only a definite value is sent: true as 1.0 and false as 0.0. Null is stored
                    // and notified only.
                    if (_InvertHighlight.HasValue)
                    {
                        _propertiesPanel.ChangeAnnotationDoubleProperty(
                           WPFCommonFiles.DataTypes.CalloutType.Highlight.ToInteropType(),
                           PropertyType.InvertHighlight,
                           _InvertHighlight.Value ? 1.0 : 0.0,
                           _getPropertySetterProvider.GetPropertySetter(PropertyCategory.UISelection));
                    }

                    OnPropertyChanged(nameof(InvertHighlight));
                }
            }
        }

        /// <summary>
        /// True when color, invert or alpha can be reverted; set by
        /// UpdateHighlightCalloutSectionProperties.
        /// </summary>
        bool _IsHighlightCalloutRevertable = false;
        public bool IsHighlightCalloutRevertable
        {
            get { return _IsHighlightCalloutRevertable; }
            set { SetProperty(ref _IsHighlightCalloutRevertable, value); }
        }

        ICommand? _RevertHighlightCalloutCommand;
        public ICommand RevertHighlightCalloutCommand
        {
            get
            {
                return _RevertHighlightCalloutCommand ??= new RelayCommand(() =>
                {
                    RevertHightlight();
                }, () => { return true; });
            }
        }

        #region Private Methods
        /// <summary>
        /// Collects properties for one batched revert: fill color components and Alpha only when
        /// flagged revertable, and InvertHighlight always. With only opacity flagged, the list is
        /// [Alpha, InvertHighlight].
        /// </summary>
        private void RevertHightlight()
        {
            List<PropertyType> revertProperties = new List<PropertyType>();

            if (IsHighlightFillColorRevertable)
                revertProperties.AddRange(PropertyComponentsProvider.FillColorPropertyTypes);

            if (IsHighlightCalloutOpacityRevertable)
                revertProperties.Add(PropertyType.Alpha);

            revertProperties.Add(PropertyType.InvertHighlight);

            _propertiesPanel.RevertCalloutSectionPropertyValues(
                revertProperties,
                WPFCommonFiles.DataTypes.CalloutType.Highlight.ToInteropType(),
                _getPropertySetterProvider.GetRevertPropertySetter());
        }
        #endregion // Private Methods

        #region Public Methods
        public void UpdateHighlightCalloutSectionProperties(HighlightCalloutEventArgs args)
        {
            IsHighlightCalloutOpacityRevertable = args.IsAlphaRevertable;
            // Goes through the opacity setter, so loading an Alpha of 75 over a different held
            // value stores 75 and sends 0.75 to the Highlight callout.
            HighlightCalloutOpacity = args.Alpha;

            InvertHighlight = args.InvertHighlight;

            // The swatch is shown only when the color is determinate, but the color is still
            // assigned below either way.
            ShowHighlightCalloutFillColorSwatch = !args.HighlightColorIsIndeterminate;

            HighlightCalloutFillColor = args.HighlightColor;
            IsHighlightFillColorRevertable = args.IsColorRevertable;

            // Computed from the arguments directly, including IsInvertRevertable, which has no
            // property of its own in this class.
            IsHighlightCalloutRevertable = args.IsColorRevertable || args.IsInvertRevertable || args.IsAlphaRevertable;
        }
        #endregion // Public Methods
    }
}
