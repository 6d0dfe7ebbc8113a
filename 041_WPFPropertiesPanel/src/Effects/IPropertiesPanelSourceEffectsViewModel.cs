/*
 * Takes SourceEffectDef sequences through two separate calls, one named for the effects themselves
 * and one for their properties.
 */
using InteropDependencies.Effects;
using System.Collections.Generic;

namespace WPFPropertiesPanel.Effects
{
    public interface IPropertiesPanelSourceEffectsViewModel 
    {
        void UpdateSourceEffects(IEnumerable<SourceEffectDef> sourceEffects);

        void UpdateSourceEffectProperties(IEnumerable<SourceEffectDef> sourceEffects);
    }
}
