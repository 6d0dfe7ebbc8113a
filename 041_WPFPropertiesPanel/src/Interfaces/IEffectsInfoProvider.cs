/*
 * Read-only contract that reports effect counts per EffectType for the current selection, on the
 * selected media, and in total. It also gives an unsupported-effect count and flags for which
 * visual or audio properties are showing.
 */
using System.Collections.Generic;
using EffectType = InteropDependencies.Effects.EffectType;

namespace WPFPropertiesPanel.Interfaces
{
    public interface IEffectsInfoProvider
    {
        bool ShowAllEffectsOnMedia { get; }
        Dictionary<EffectType, int> EffectsSelected { get; }
        Dictionary<EffectType, int> EffectsOnSelectedMedia { get; }
        Dictionary<EffectType, int> EffectsSelectedTotal { get; }
        int NumberOfUnsupportedEffectsSelected { get; }
        bool ShowUnsupportedEffectProperties { get; }
        bool AnyVisualPropertiesShowing { get; }
        bool AnyAudioPropertiesShowing { get; }
    }
}
