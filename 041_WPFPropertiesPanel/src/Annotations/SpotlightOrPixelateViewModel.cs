/*
 * Backs the spotlight or pixelate section: a single intensity value with its revertable flag and a
 * revert command. Edits made through the Intensity setter go to IPropertiesPanel divided by 100,
 * while UpdateProperties loads values from event args without forwarding them. The preset, callout
 * selection and command combiner dependencies are only stored and exposed.
 */
using System;
using System.Windows.Input;
using InteropDependencies.Annotations;
using InteropDependencies.Project;
using InteropDependencies.PropertiesPanel;
using WPFCommonFiles.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;
using WPFPropertiesPanel.Presets;
using SpotlightOrPixelateEventArgs = WPFCommonFiles.SpotlightOrPixelateEventArgs;

namespace WPFPropertiesPanel.Annotations;

public class SpotlightOrPixelateViewModel : ViewModelBase, ISpotlightOrPixelateViewModel, IControlCommandCombinerProvider
{
    private readonly IPropertiesPanel _propertiesPanel;
    private readonly IGetPropertySetterProvider _getPropertySetterProvider;
    private double _intensity;
    private bool _isIntensityRevertable;
    private ICommand? _revertIntensityCommand;

    public IPresetableAnnotationViewModel PresetableAnnotationViewModel { get; }

    public ICalloutSelectionStateViewModel CalloutSelectionStateViewModel { get; }

    /// <summary>
    /// All five dependencies are required; a null one throws ArgumentNullException.
    /// </summary>
    public SpotlightOrPixelateViewModel(IPropertiesPanel propertiesPanel,
        IGetPropertySetterProvider getPropertySetterProvider,
        IPresetableAnnotationViewModel presetableAnnotationViewModel,
        ICalloutSelectionStateViewModel calloutSelectionStateViewModel, IControlCommandCombiner controlCommandCombiner)
    {
        _propertiesPanel = propertiesPanel ?? throw new ArgumentNullException(nameof(propertiesPanel));
        _getPropertySetterProvider = getPropertySetterProvider ??
                                     throw new ArgumentNullException(nameof(getPropertySetterProvider));
        PresetableAnnotationViewModel =
            presetableAnnotationViewModel ?? throw new ArgumentNullException(nameof(presetableAnnotationViewModel));
        CalloutSelectionStateViewModel =
            calloutSelectionStateViewModel ?? throw new ArgumentNullException(nameof(calloutSelectionStateViewModel));
        ControlCommandCombiner =
            controlCommandCombiner ?? throw new ArgumentNullException(nameof(controlCommandCombiner));
    }

    public double Intensity
    {
        get => _intensity;
        set
        {
            if (SetProperty(ref _intensity, value) && _propertiesPanel.IsReady)
            {
                // The panel receives a hundredth of the bound value: setting 40 sends 0.4 as
                // PixelateIntensity, and only while the panel is ready.
                _propertiesPanel.ChangeAnnotationDoubleProperty(CalloutType.SpotlightOrPixelate, PropertyType.PixelateIntensity, _intensity / 100.0, _getPropertySetterProvider.GetPropertySetter());
            }
        }
    }

    public bool IsIntensityRevertable
    {
        get => _isIntensityRevertable;
        set => SetProperty(ref _isIntensityRevertable, value);
    }

    /// <summary>
    /// Created once on first access and always executable, it asks the panel to restore
    /// PixelateIntensity with the revert setter.
    /// </summary>
    public ICommand RevertIntensityCommand => _revertIntensityCommand ??=
        new RelayCommand(() =>
        {
            _propertiesPanel.RevertCalloutSectionPropertyValue(PropertyType.PixelateIntensity, CalloutType.SpotlightOrPixelate, _getPropertySetterProvider.GetRevertPropertySetter());
        }, () =>
        {
            return true;
        });

    public void UpdateProperties(SpotlightOrPixelateEventArgs args)
    {
        // Stores the model value directly, so it is not sent back to the panel.
        SetProperty(ref _intensity, args.Intensity, nameof(Intensity));
        // The args intensity is stored with no scaling, unlike the setter's division by 100; the
        // revertable flag goes through its normal setter.
        IsIntensityRevertable = args.IsIntensityRevertable;
    }

    public IControlCommandCombiner ControlCommandCombiner { get; }
}
