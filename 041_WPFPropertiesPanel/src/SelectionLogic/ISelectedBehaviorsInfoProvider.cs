/*
 * Read-only counts of behaviors per EffectType: selected, on the selected media, and in total.
 */
using System.Collections.Generic;
using EffectType = InteropDependencies.Effects.EffectType;

namespace WPFPropertiesPanel.SelectionLogic
{
    public interface ISelectedBehaviorsInfoProvider
    {
        Dictionary<EffectType, int> BehaviorsSelected { get; }
        Dictionary<EffectType, int> BehaviorsOnSelectedMedia { get; }
        Dictionary<EffectType, int> BehaviorsSelectedTotal { get; }
    }
}
