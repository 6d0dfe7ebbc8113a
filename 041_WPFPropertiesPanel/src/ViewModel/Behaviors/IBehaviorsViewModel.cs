using System.Collections.Generic;
using InteropDependencies.Effects;

namespace WPFPropertiesPanel.ViewModel.Behaviors
{
    /// <summary>
    /// The behavior sections of the selection: PopulateBehaviorSections builds them,
    /// UpdateBehaviorProperties refreshes their values.
    /// </summary>
    public interface IBehaviorsViewModel
    {
        void PopulateBehaviorSections(IEnumerable<BehaviorPropertyArgs> args);

        void UpdateBehaviorProperties(IEnumerable<BehaviorPropertyArgs> args);
    }
}
