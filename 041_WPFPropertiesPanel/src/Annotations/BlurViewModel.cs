/*
 * Backs the blur section of the properties panel by holding the blur intensity and invert state.
 * User edits go through the property setters, which forward the new value to the Blur callout
 * through the properties panel and raise change notification. UpdateBlurCalloutSectionProperties
 * instead loads values from selection arguments. The revertable flags it sets decide which
 * properties RevertBlur includes.
 */
using System.Collections.Generic;
using System.Windows.Input;
using InteropDependencies.Annotations;
using InteropDependencies.Project;
using InteropDependencies.PropertiesPanel;
using Theming.Colors;
using WPFCommonFiles.DataTypes;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Presets;
using IPropertiesPanel = WPFCommonFiles.Interfaces.IPropertiesPanel;
using BlurCalloutEventArgs = WPFCommonFiles.BlurCalloutEventArgs;
using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

namespace WPFPropertiesPanel.Annotations
{
    public class BlurViewModel : ViewModelBase
    {
        /// <summary>
        /// Exposed for bindings, and not used elsewhere in this class.
        /// </summary>
        public IControlCommandCombiner ControlCommandCombiner { get; }
        public IThemeColorPaletteFactory ThemeColorPaletteFactory { get; }
        public IPresetableAnnotationViewModel PresetableAnnotationViewModel { get; }
        public ICalloutSelectionStateViewModel CalloutSelectionStateViewModel { get; }
        private readonly IPropertiesPanel _propertiesPanel;
        /// <summary>
        /// Supplies the setter object passed with every change (UI-selection category) and with
        /// every revert call.
        /// </summary>
        private readonly IGetPropertySetterProvider _getPropertySetterProvider;

        public BlurViewModel(IControlCommandCombiner controlCommandCombiner, 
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
        /// Held on the panel's percent scale; the annotation receives a fraction.
        /// </summary>
        private double _BlurIntensity = 0;
        public double BlurIntensity
        {
            get
            {
                return _BlurIntensity;
            }
            set
            {
                // Assigning the current value does nothing, so rebinding an unchanged value sends
                // no change.
                if (_BlurIntensity != value)
                {
                    _BlurIntensity = value;

                    // When the panel is not ready, the new value is still stored and notified but
                    // is not sent to the annotation.
                    if (_propertiesPanel.IsReady)
                    {
                        // Divides by 100: a value of 40 is sent as 0.4 for the Blur callout's
                        // BlurIntensity.
                        _propertiesPanel.ChangeAnnotationDoubleProperty(
                            WPFCommonFiles.DataTypes.CalloutType.Blur.ToInteropType(),
                            PropertyType.BlurIntensity,
                            _BlurIntensity / 100,
                            _getPropertySetterProvider.GetPropertySetter(PropertyCategory.UISelection));
                    }

                    OnPropertyChanged(nameof(BlurIntensity));
                }
            }
        }

        /// <summary>
        /// Set from selection arguments; decides whether RevertBlur includes BlurIntensity.
        /// </summary>
        bool _IsBlurIntensityRevertable = false;
        public bool IsBlurIntensityRevertable
        {
            get { return _IsBlurIntensityRevertable; }
            set { SetProperty(ref _IsBlurIntensityRevertable, value); }
        }

        ICommand? _RevertBlurIntensityCommand;
        public ICommand RevertBlurIntensityCommand
        {
            get
            {
                // Created on first access and cached, with a can-execute delegate that always
                // returns true. It reverts BlurIntensity alone, whatever IsBlurIntensityRevertable
                // says.
                return _RevertBlurIntensityCommand ??= new RelayCommand(() =>
                {
                    _propertiesPanel.RevertCalloutSectionPropertyValue(
                        PropertyType.BlurIntensity,
                        WPFCommonFiles.DataTypes.CalloutType.Blur.ToInteropType(),
                        _getPropertySetterProvider.GetRevertPropertySetter());

                }, () => { return true; });
            }
        }

        /// <summary>
        /// Nullable: a null value is stored and notified but never sent to the annotation.
        /// </summary>
        private bool? _InvertBlur;
        public bool? InvertBlur
        {
            get
            {
                return _InvertBlur;
            }
            set
            {
                if (_InvertBlur != value)
                {
                    _InvertBlur = value;

                    // Only a definite value is sent, encoded as a double: true becomes 1.0 and
                    // false becomes 0.0.
                    if (_InvertBlur.HasValue)
                    {
                        _propertiesPanel.ChangeAnnotationDoubleProperty(
                            WPFCommonFiles.DataTypes.CalloutType.Blur.ToInteropType(),
                            PropertyType.InvertBlur,
                            _InvertBlur.Value ? 1.0 : 0.0,
                            _getPropertySetterProvider.GetPropertySetter(PropertyCategory.UISelection));
                    }

                    OnPropertyChanged(nameof(InvertBlur));
                }
            }
        }

        /// <summary>
        /// True when either blur property can be reverted; set by
        /// UpdateBlurCalloutSectionProperties.
        /// </summary>
        bool _IsBlurRevertable = false;
        public bool IsBlurRevertable
        {
            get { return _IsBlurRevertable; }
            set { SetProperty(ref _IsBlurRevertable, value); }
        }

        ICommand? _RevertBlurCommand;
        public ICommand RevertBlurCommand
        {
            get
            {
                return _RevertBlurCommand ??= new RelayCommand(() =>
                {
                    RevertBlur();
                }, () => { return true; });
            }
        }

        #region Private Methods
        /// <summary>
        /// Builds the list for one batched revert. InvertBlur is always included, and BlurIntensity
        /// only when flagged revertable; with intensity not revertable, the list is just
        /// [InvertBlur].
        /// </summary>
        private void RevertBlur()
        {
            List<PropertyType> revertProperties = new List<PropertyType>();

            if (IsBlurIntensityRevertable)
                revertProperties.Add(PropertyType.BlurIntensity);

            revertProperties.Add(PropertyType.InvertBlur);

            _propertiesPanel.RevertCalloutSectionPropertyValues(
                revertProperties,
                WPFCommonFiles.DataTypes.CalloutType.Blur.ToInteropType(),
                _getPropertySetterProvider.GetRevertPropertySetter());
        }
        #endregion // Private Methods

        #region Public Methods
        /// <summary>
        /// Loads the section from the selection. The values are stored directly, so they are not
        /// written back to the annotations.
        /// </summary>
        public void UpdateBlurCalloutSectionProperties(BlurCalloutEventArgs args)
        {
            // SetProperty on the backing fields bypasses the setters, so neither the divide-by-100
            // nor the IsReady check applies here.
            SetProperty(ref _InvertBlur, args.InvertBlur, nameof(InvertBlur));

            SetProperty(ref _BlurIntensity, args.Intensity, nameof(BlurIntensity));
            IsBlurIntensityRevertable = args.IntensityRevertable;

            // Must follow the line above, because it reads IsBlurIntensityRevertable as just set
            // rather than args.IntensityRevertable.
            IsBlurRevertable = IsBlurIntensityRevertable || args.InvertBlurRevertable;
        }
        #endregion // Public Methods

    }
}
