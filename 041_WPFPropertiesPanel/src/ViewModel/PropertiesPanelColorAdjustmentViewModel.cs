/*
 * Mirrors the colour-adjustment effect of the current selection for a properties panel:
 * brightness, contrast, saturation, ease in and ease out. The panel works on a multiplier scale
 * while the view works on a percentage scale around zero. Brightness is sent as value/100,
 * contrast and saturation as (value+100)/100, and the revert-button checks apply the inverse
 * mapping to the stored defaults before comparing. Ease in and ease out are sent unscaled through
 * separate panel calls. Defaults come in through GetDefaultColorAdjustmentValues on the panel
 * scale, and the revert commands send them straight to the panel with the revert setter, without
 * writing the local fields.
 */
namespace WPFPropertiesPanel.ViewModel
{
    using NeverTranslateNS;
    using System;
    using System.Collections.Generic;
    using System.Windows.Input;
    using WPFCommonFiles;
    using WPFCommonFiles.DataTypes;
    using WPFCommonFiles.Interfaces;
    using WPFPropertiesPanel.Interfaces;
    using WPFCommonViewModel.Command;
    using WPFCommonViewModel.ViewModel;
    using EffectType = InteropDependencies.Effects.EffectType;
    using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;
    

    /// <summary>
    /// Exposes the injected freezer through IHistoryFreezerProvider; nothing in the class calls it.
    /// </summary>
    public class PropertiesPanelColorAdjustmentViewModel : ViewModelBase, IPropertiesPanelColorAdjustmentViewModel, IHistoryFreezerProvider
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetter _getPropertySetter;
        private readonly IHistoryFreezer _historyFreezer;

        public IHistoryFreezer HistoryFreezer
        {
            get { return _historyFreezer; }
        }

        public IEffectsInfoProvider EffectsInfoProvider { get; }

        public PropertiesPanelColorAdjustmentViewModel(IEffectsInfoProvider effectsInfoProvider, IPropertiesPanel propertiesPanel, IGetPropertySetter getPropertySetter, IHistoryFreezer historyFreezer)
        {
            // One check covers all four dependencies, so the message does not say which was null.
            if (effectsInfoProvider == null || propertiesPanel == null || getPropertySetter == null || historyFreezer == null)
            {
                throw new ArgumentNullException(NeverTranslateClass.NeverTranslate("Constructor dependencies should not be null."));
            }

            EffectsInfoProvider = effectsInfoProvider;
            _propertiesPanel = propertiesPanel;
            _getPropertySetter = getPropertySetter;
            _historyFreezer = historyFreezer;
        }
        public bool ShowColorAdjustmentProperties
        {
            get
            {
                // Recomputed from EffectsInfoProvider on each read; the view only re-reads it
                // after UpdateColorAdjustmentState.
                return ColorAdjustmentSelected || (EffectsInfoProvider.ShowAllEffectsOnMedia && ColorAdjustmentOnSelectedMedia);
            }
        }

        /// <summary>
        /// Call this after the selection data changes, since ShowColorAdjustmentProperties has no
        /// setter of its own to raise a notification; AnyVisualPropertiesShowing is raised with it
        /// for bindings on that name.
        /// </summary>
        public void UpdateColorAdjustmentState()
        {
            OnPropertyChanged("ShowColorAdjustmentProperties");
            OnPropertyChanged("AnyVisualPropertiesShowing");
        }

        private bool ColorAdjustmentSelected
        {
            get
            {
                return EffectsInfoProvider.EffectsSelected.ContainsKey(EffectType.COLOR);
            }
        }
        /// <summary>
        /// Checks EffectType.COLOR against the effects on the selected media, not against the
        /// selected effects.
        /// </summary>
        public bool ColorAdjustmentOnSelectedMedia
        {
            get
            {
                return EffectsInfoProvider.EffectsOnSelectedMedia.ContainsKey(EffectType.COLOR);
            }
        }

        private double _ColorAdjustmentBrightness;
        public double ColorAdjustmentBrightness
        {
            get
            {
                return _ColorAdjustmentBrightness;
            }
            set
            {
                // Only an actual change, as reported by SetProperty, reaches the panel.
                if (SetProperty(ref _ColorAdjustmentBrightness, value, "ColorAdjustmentBrightness"))
                {
                    // View brightness is a percentage: 25 is sent as 0.25, and -50 as -0.5.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.COLORBRIGHTNESS, value / 100, _getPropertySetter.GetPropertySetter(PropertyCategory.COLOR));
                    OnPropertyChanged("ShowColorAdjustmentBrightnessRevertButton");
                }
            }
        }

        public double ColorAdjustmentBrightnessDefault { get; set; }

        public bool ShowColorAdjustmentBrightnessRevertButton
        {
            get
            {
                // The panel-scale default is multiplied by 100 so it compares on the view scale; a
                // default of 0.25 is compared as 25.
                return !EffectsInfoProvider.ValuesCloseEnough(ColorAdjustmentBrightness, ColorAdjustmentBrightnessDefault * 100, 0);
            }
        }

        
        private double _ColorAdjustmentContrast;
        public double ColorAdjustmentContrast
        {
            get
            {
                return _ColorAdjustmentContrast;
            }
            set
            {
                if (SetProperty(ref _ColorAdjustmentContrast, value, "ColorAdjustmentContrast"))
                {
                    // Contrast is offset so that 0 in the view is 1.0 on the panel: 20 becomes 1.2
                    // and -100 becomes 0.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.COLORCONTRAST, (value + 100) / 100, _getPropertySetter.GetPropertySetter(PropertyCategory.COLOR));
                    OnPropertyChanged("ShowColorAdjustmentContrastRevertButton");
                }
            }
        }

        public double ColorAdjustmentContrastDefault { get; set; }

        public bool ShowColorAdjustmentContrastRevertButton
        {
            get
            {
                // Inverse of the setter's mapping: a default of 1.0 becomes 0, and 1.2 becomes 20,
                // before the comparison.
                return !EffectsInfoProvider.ValuesCloseEnough(ColorAdjustmentContrast, (ColorAdjustmentContrastDefault * 100) - 100, 0);
            }
        }

                
        private double _ColorAdjustmentSaturation;
        public double ColorAdjustmentSaturation
        {
            get
            {
                return _ColorAdjustmentSaturation;
            }
            set
            {
                if (SetProperty(ref _ColorAdjustmentSaturation, value, "ColorAdjustmentSaturation"))
                {
                    // Same mapping as contrast: 0 sends 1.0 and 50 sends 1.5.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.COLORSATURATION, (value + 100) / 100, _getPropertySetter.GetPropertySetter(PropertyCategory.COLOR));
                    OnPropertyChanged("ShowColorAdjustmentSaturationRevertButton");
                }
            }
        }

        public double ColorAdjustmentSaturationDefault { get; set; }

        public bool ShowColorAdjustmentSaturationRevertButton
        {
            get
            {
                // Same inverse as contrast, so a default of 1.0 is compared as 0.
                return !EffectsInfoProvider.ValuesCloseEnough(ColorAdjustmentSaturation, (ColorAdjustmentSaturationDefault * 100) - 100, 0);
            }
        }

                
        private double _ColorAdjustmentEaseIn;
        public double ColorAdjustmentEaseIn
        {
            get
            {
                return _ColorAdjustmentEaseIn;
            }
            set
            {
                if (SetProperty(ref _ColorAdjustmentEaseIn, value, "ColorAdjustmentEaseIn"))
                {
                    // Ease values are passed as they are, with no scaling and no property setter
                    // from IGetPropertySetter.
                    _propertiesPanel.ChangeEffectEaseIn(EffectType.COLOR, _ColorAdjustmentEaseIn);
                    OnPropertyChanged("ShowColorAdjustmentEaseInRevertButton");
                }
            }
        }

        public bool ShowColorAdjustmentEaseInRevertButton
        {
            get
            {
                // Exact inequality against the provider's default, unlike the ValuesCloseEnough
                // checks used for the other values.
                return (ColorAdjustmentEaseIn != EffectsInfoProvider.EaseInDefault);
            }
        }

        private double _ColorAdjustmentEaseOut;
        public double ColorAdjustmentEaseOut
        {
            get
            {
                return _ColorAdjustmentEaseOut;
            }
            set
            {
                if (SetProperty(ref _ColorAdjustmentEaseOut, value, "ColorAdjustmentEaseOut"))
                {
                    // Same as ease in, through ChangeEffectEaseOut.
                    _propertiesPanel.ChangeEffectEaseOut(EffectType.COLOR, _ColorAdjustmentEaseOut);
                    OnPropertyChanged("ShowColorAdjustmentEaseOutRevertButton");
                }
            }
        }

        public bool ShowColorAdjustmentEaseOutRevertButton
        {
            get
            {
                return (ColorAdjustmentEaseOut != EffectsInfoProvider.EaseOutDefault);
            }
        }

        /// <summary>
        /// Assigns through the public setters, so each changed value is also sent back to the panel
        /// and raises its revert-button notification; an unchanged value sends nothing.
        /// </summary>
        public void UpdateColorAdjustmentEaseInOutProperties(EaseInOutEventArgs args)
        {
            ColorAdjustmentEaseIn = args.ColorAdjustmentEaseIn;
            ColorAdjustmentEaseOut = args.ColorAdjustmentEaseOut;
        }

        /// <summary>
        /// Throws KeyNotFoundException if any of the three keys is missing; ease defaults are not
        /// stored here but read from EffectsInfoProvider.
        /// </summary>
        public void GetDefaultColorAdjustmentValues(Dictionary<PropertyType, double> defaultValues)
        {
            ColorAdjustmentBrightnessDefault = defaultValues[PropertyType.COLORBRIGHTNESS];
            ColorAdjustmentContrastDefault = defaultValues[PropertyType.COLORCONTRAST];
            ColorAdjustmentSaturationDefault = defaultValues[PropertyType.COLORSATURATION];
        }

        private void RevertColorAdjustment()
        {
            // Defaults are sent on the panel scale, with no percentage conversion.
            var propertyPairs = new Dictionary<PropertyType, double>
            {
                {PropertyType.COLORBRIGHTNESS, ColorAdjustmentBrightnessDefault},
                {PropertyType.COLORCONTRAST, ColorAdjustmentContrastDefault},
                {PropertyType.COLORSATURATION, ColorAdjustmentSaturationDefault}
            };
            // Reverts the three values in one call; ease in and ease out are not included.
            _propertiesPanel.RevertEffect(EffectType.COLOR, propertyPairs, _getPropertySetter.GetRevertPropertySetter(PropertyCategory.COLOR));
        }

        private ICommand _RevertColorAdjustmentCommand;
        public ICommand RevertColorAdjustmentCommand
        {
            get
            {
                // Commands are created on first read and reused; every can-execute in this class
                // returns true.
                return _RevertColorAdjustmentCommand ?? (_RevertColorAdjustmentCommand = new RelayCommand(RevertColorAdjustment, () => true));
            }
        }
        private ICommand _RevertColorAdjustmentBrightnessCommand;
        public ICommand RevertColorAdjustmentBrightnessCommand
        {
            get
            {
                // Reverts brightness alone, sending the stored panel-scale default with the revert
                // setter.
                return _RevertColorAdjustmentBrightnessCommand ?? (_RevertColorAdjustmentBrightnessCommand = new RelayCommand(() => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.COLORBRIGHTNESS, ColorAdjustmentBrightnessDefault, _getPropertySetter.GetRevertPropertySetter(PropertyCategory.COLOR)), () => true));
            }
        }
        private ICommand _RevertColorAdjustmentContrastCommand;
        public ICommand RevertColorAdjustmentContrastCommand
        {
            get
            {
                // Same as the brightness command, for contrast.
                return _RevertColorAdjustmentContrastCommand ?? (_RevertColorAdjustmentContrastCommand = new RelayCommand(() => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.COLORCONTRAST, ColorAdjustmentContrastDefault, _getPropertySetter.GetRevertPropertySetter(PropertyCategory.COLOR)), () => true));
            }
        }
        private ICommand _RevertColorAdjustmentSaturationCommand;
        public ICommand RevertColorAdjustmentSaturationCommand
        {
            get
            {
                // Same as the brightness command, for saturation.
                return _RevertColorAdjustmentSaturationCommand ?? (_RevertColorAdjustmentSaturationCommand = new RelayCommand(() => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.COLORSATURATION, ColorAdjustmentSaturationDefault, _getPropertySetter.GetRevertPropertySetter(PropertyCategory.COLOR)), () => true));
            }
        }
        private ICommand _RevertColorAdjustmentEaseInCommand;
        public ICommand RevertColorAdjustmentEaseInCommand
        {
            get
            {
                // Sends EffectsInfoProvider.EaseInDefault, the value
                // ShowColorAdjustmentEaseInRevertButton compares against.
                return _RevertColorAdjustmentEaseInCommand ?? (_RevertColorAdjustmentEaseInCommand = new RelayCommand(() => _propertiesPanel.ChangeEffectEaseIn(EffectType.COLOR, EffectsInfoProvider.EaseInDefault), () => true));
            }
        }
        private ICommand _RevertColorAdjustmentEaseOutCommand;
        public ICommand RevertColorAdjustmentEaseOutCommand
        {
            get
            {
                // Same as the ease-in command, sending EaseOutDefault through ChangeEffectEaseOut.
                return _RevertColorAdjustmentEaseOutCommand ?? (_RevertColorAdjustmentEaseOutCommand = new RelayCommand(() => _propertiesPanel.ChangeEffectEaseOut(EffectType.COLOR, EffectsInfoProvider.EaseOutDefault), () => true));
            }
        }
    }
}
