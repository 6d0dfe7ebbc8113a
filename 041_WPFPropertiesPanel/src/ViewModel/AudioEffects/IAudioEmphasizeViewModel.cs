/*
 * Declares what an emphasize effect panel exposes: a double amount, double ramp-in and ramp-out
 * times, an integer ramp value, and a way to mark which properties are revertable.
 */
namespace WPFPropertiesPanel.ViewModel.AudioEffects
{
    using System.Collections.Generic;

    using InteropDependencies.PropertiesPanel;

    using WPFPropertiesPanel.Effects;

    /// <summary>
    /// Outside is listed first, so it is this enum's default value.
    /// </summary>
    public enum RampPosition
    {
        Outside,
        Span,
        Inside
    }

    public interface IAudioEmphasizeViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        double EmphasizeAmount { get; set; }

        double RampInTime { get; set; }

        double RampOutTime { get; set; }

        int CurrentRampValue { get; set; }

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);
    }
}
