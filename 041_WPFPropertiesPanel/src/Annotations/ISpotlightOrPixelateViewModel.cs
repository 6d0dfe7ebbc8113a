/*
 * Contract met by SpotlightOrPixelateViewModel: a bindable intensity, its revertable flag, a
 * revert command, and UpdateProperties to refresh them from event args.
 */
using System.Windows.Input;
using InteropDependencies.Annotations;
using SpotlightOrPixelateEventArgs = WPFCommonFiles.SpotlightOrPixelateEventArgs;

namespace WPFPropertiesPanel.Annotations;

public interface ISpotlightOrPixelateViewModel
{
    double Intensity { get; set; }

    bool IsIntensityRevertable { get; set; }

    ICommand RevertIntensityCommand { get; }

    void UpdateProperties(SpotlightOrPixelateEventArgs args);
}
