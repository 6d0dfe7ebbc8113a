/*
 * Mirrors the border effect of the current selection for a properties panel. It shows the border
 * controls when the border effect is selected, or when it is present on the selected media while
 * EffectsInfoProvider.ShowAllEffectsOnMedia is set. Each colour or thickness edit goes to
 * IPropertiesPanel together with the BORDER-category setter from IGetPropertySetter. Defaults
 * arrive through GetDefaultBorderValues; until then they are all 0, so the revert buttons and
 * commands only give meaningful results after it has been called. Revert commands send the stored
 * defaults with the revert setter instead of the normal one, and do not write the local
 * BorderColor or BorderThickness fields themselves.
 */
namespace WPFPropertiesPanel.ViewModel
{
    using NeverTranslateNS;
    using System;
    using System.Collections.Generic;
    using System.Windows.Input;
    using System.Windows.Media;
    using WPFCommonViewModel.Command;
    using WPFCommonViewModel.ViewModel;
    using WPFCommonFiles.DataTypes;
    using WPFCommonFiles.Interfaces;
    using WPFPropertiesPanel.Interfaces;
    using EffectType = InteropDependencies.Effects.EffectType;
    using PropertyType = InteropDependencies.PropertiesPanel.PropertyType;

    /// <summary>
    /// Implements IHistoryFreezerProvider only by handing out the injected freezer; the class makes
    /// no calls on it.
    /// </summary>
    public class PropertiesPanelBorderViewModel : ViewModelBase, IPropertiesPanelBorderViewModel, IHistoryFreezerProvider
    {
        private readonly IPropertiesPanel _propertiesPanel;
        private readonly IGetPropertySetter _getPropertySetter;
        private readonly IHistoryFreezer _historyFreezer;

        public IHistoryFreezer HistoryFreezer
        {
            get { return _historyFreezer; }
        }

        public IEffectsInfoProvider EffectsInfoProvider { get; }

        private Color _borderColor = Colors.Black;

        private bool _showBorderColorSwatch = true;

        private double _borderThickness;

        public PropertiesPanelBorderViewModel(IEffectsInfoProvider effectsInfoProvider, IPropertiesPanel propertiesPanel, IGetPropertySetter getPropertySetter, IHistoryFreezer historyFreezer)
        {
            // All four dependencies are checked together, so the exception does not say which one
            // was null.
            if (effectsInfoProvider == null || propertiesPanel == null || getPropertySetter == null || historyFreezer == null)
            {
                throw new ArgumentNullException(NeverTranslateClass.NeverTranslate("Constructor dependencies should not be null."));
            }

            EffectsInfoProvider = effectsInfoProvider;
            _propertiesPanel = propertiesPanel;
            _getPropertySetter = getPropertySetter;
            _historyFreezer = historyFreezer;
        }
        public bool ShowBorderProperties
        {
            get
            {
                // Computed from EffectsInfoProvider on each read, so the view only sees a new
                // value when UpdateBorderState raises the change.
                return BorderSelected || (EffectsInfoProvider.ShowAllEffectsOnMedia && BorderOnSelectedMedia);
            }
        }

        /// <summary>
        /// Must be called after the selection data behind EffectsInfoProvider changes, because
        /// ShowBorderProperties is computed and has no setter to raise its own notification;
        /// AnyVisualPropertiesShowing is raised alongside it for bindings on that name.
        /// </summary>
        public void UpdateBorderState()
        {
            OnPropertyChanged("ShowBorderProperties");
            OnPropertyChanged("AnyVisualPropertiesShowing");
        }

        private bool BorderSelected
        {
            get
            {
                return EffectsInfoProvider.EffectsSelected.ContainsKey(EffectType.BORDER);
            }
        }
        private bool BorderOnSelectedMedia
        {
            get
            {
                return EffectsInfoProvider.EffectsOnSelectedMedia.ContainsKey(EffectType.BORDER);
            }
        }



        public Color BorderColor
        {
            get
            {
                return _borderColor;
            }
            set
            {
                // Only a real change, as reported by SetProperty, reaches the panel, so setting
                // the same colour twice sends nothing.
                if (SetProperty(ref _borderColor, value, "BorderColor"))
                {
                    // Each 0–255 channel is scaled to 0–1 for the panel, e.g. R=128 gives 128/255
                    // ≈ 0.502; the cast to double keeps the division from truncating to 0.
                    var borderDoublePropertyPairs = new Dictionary<PropertyType, double>
                    {
                        { PropertyType.RED, ((double)value.R) / 255 },
                        { PropertyType.GREEN, ((double)value.G) / 255 },
                        { PropertyType.BLUE, ((double)value.B) / 255 },
                        { PropertyType.ALPHA, ((double)value.A) / 255 }
                    };
                    // All four channels go in one call, so the panel receives the colour as a
                    // single change rather than four.
                    _propertiesPanel.ChangeEffectDoublePropertyValues(borderDoublePropertyPairs, _getPropertySetter.GetPropertySetter(PropertyCategory.BORDER));
                    OnPropertyChanged("ShowBorderColorRevertButton");
                }
            }
        }

        public bool ShowBorderColorSwatch
        {
            get => _showBorderColorSwatch;
            // Display-only flag; changing it does not call the panel.
            set => SetProperty(ref _showBorderColorSwatch, value, "ShowBorderColorSwatch");
        }

        public double BorderColorRedDefault { get; set; }
        public double BorderColorGreenDefault { get; set; }
        public double BorderColorBlueDefault { get; set; }
        public double BorderColorAlphaDefault { get; set; }
        /// <summary>
        /// Defaults are stored on the 0–1 scale, so each is scaled back to 0–255 and rounded by
        /// Convert.ToInt32 before it is compared with the byte channel; a default of 0.5 gives
        /// 127.5, which rounds to 128. The button shows as soon as any channel differs and hides
        /// only when all four match.
        /// </summary>
        public bool ShowBorderColorRevertButton
        {
            get
            {
                if (BorderColor.R == Convert.ToInt32(BorderColorRedDefault * 255))
                {
                    if (BorderColor.G == Convert.ToInt32(BorderColorGreenDefault * 255))
                    {
                        if (BorderColor.B == Convert.ToInt32(BorderColorBlueDefault * 255))
                        {
                            return BorderColor.A != Convert.ToInt32(BorderColorAlphaDefault * 255);
                        }
                    }
                }
                return true;
            }
        }


        public double BorderThickness
        {
            get { return _borderThickness; }
            set
            {
                if (SetProperty(ref _borderThickness, value, "BorderThickness"))
                {
                    // Thickness is sent unscaled, unlike the colour channels.
                    _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.BORDERTHICKNESS, value, _getPropertySetter.GetPropertySetter(PropertyCategory.BORDER));
                    OnPropertyChanged("ShowBorderThicknessRevertButton");
                }
            }
        }

        public double BorderThicknessDefault { get; set; }

        public bool ShowBorderThicknessRevertButton
        {
            get
            {
                // Uses ValuesCloseEnough with 0 as the third argument rather than a plain
                // inequality test.
                return !EffectsInfoProvider.ValuesCloseEnough(BorderThickness, BorderThicknessDefault, 0);
            }
        }

        /// <summary>
        /// Builds a new dictionary on each call, so a caller may add keys to it without altering
        /// later results.
        /// </summary>
        private Dictionary<PropertyType, double> BorderColorDefaultValuePairs()
        {
            return new Dictionary<PropertyType, double>
            {
                { PropertyType.RED, BorderColorRedDefault},
                { PropertyType.GREEN, BorderColorGreenDefault },
                { PropertyType.BLUE, BorderColorBlueDefault },
                { PropertyType.ALPHA, BorderColorAlphaDefault }
            };
        }

        /// <summary>
        /// The indexer throws KeyNotFoundException if any of the five keys is missing; values are
        /// stored as given, on the same 0–1 scale the panel receives.
        /// </summary>
        public void GetDefaultBorderValues(Dictionary<PropertyType, double> defaultValues)
        {
            BorderColorRedDefault = defaultValues[PropertyType.RED];
            BorderColorGreenDefault = defaultValues[PropertyType.GREEN];
            BorderColorBlueDefault = defaultValues[PropertyType.BLUE];
            BorderColorAlphaDefault = defaultValues[PropertyType.ALPHA];
            BorderThicknessDefault = defaultValues[PropertyType.BORDERTHICKNESS];
        }

        /// <summary>
        /// Returns a fresh list of the four channel keys in red, green, blue, alpha order.
        /// </summary>
        public List<PropertyType> BorderColorComponents()
        {
            return new List<PropertyType> { PropertyType.RED, PropertyType.GREEN, PropertyType.BLUE, PropertyType.ALPHA };
        }

        private void RevertBorder()
        {
            var propertyPairs = BorderColorDefaultValuePairs();
            // Thickness is added to the colour pairs so one RevertEffect call carries all five
            // border values.
            propertyPairs[PropertyType.BORDERTHICKNESS] = BorderThicknessDefault;
            _propertiesPanel.RevertEffect(EffectType.BORDER, propertyPairs, _getPropertySetter.GetRevertPropertySetter(PropertyCategory.BORDER));

        }

        private ICommand _revertBorderCommand;
        public ICommand RevertBorderCommand
        {
            get
            {
                // Created on first read and reused afterwards; its can-execute always returns
                // true.
                return _revertBorderCommand ?? (_revertBorderCommand = new RelayCommand(RevertBorder, () => true));
            }
        }

        private ICommand _revertBorderColorCommand;
        public ICommand RevertBorderColorCommand
        {
            get
            {
                return _revertBorderColorCommand ?? (_revertBorderColorCommand = new RelayCommand(() =>
                {
                    // Only the four colour channels are reverted; thickness is left as it is.
                    _propertiesPanel.ChangeEffectDoublePropertyValues(BorderColorDefaultValuePairs(),
                        _getPropertySetter.GetRevertPropertySetter(PropertyCategory.BORDER));
                }, () => true));
            }
        }

        private ICommand _revertBorderThicknessCommand;
        public ICommand RevertBorderThicknessCommand
        {
            get
            {
                // Sends the thickness default alone, with the revert setter.
                return _revertBorderThicknessCommand ?? (_revertBorderThicknessCommand = new RelayCommand(() => _propertiesPanel.ChangeEffectDoublePropertyValue(PropertyType.BORDERTHICKNESS, BorderThicknessDefault, _getPropertySetter.GetRevertPropertySetter(PropertyCategory.BORDER)), () => true));
            }
        }
    }
}
