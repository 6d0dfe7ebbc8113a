namespace WPFPropertiesPanel.ViewModel.AudioEffects
{
    using System.Collections.Generic;

    using InteropDependencies.PropertiesPanel;

    using WPFPropertiesPanel.Effects;

    /// <summary>
    /// AI noise removal section: its amount in percent, its revert flags and whether it shows
    /// collapsed.
    /// </summary>
    public interface IAINoiseRemovalViewModel
    {
        IBypassableEffectViewModel BypassableEffectViewModel { get; }

        double Amount { get; set; }

        void UpdateRevertableProperties(IEnumerable<PropertyType> revertableProperties);

        void UpdatePropertiesExpander(bool shouldCollapseEffect);
    }
}
