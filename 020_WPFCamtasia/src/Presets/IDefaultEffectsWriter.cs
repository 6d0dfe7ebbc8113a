/*
 * Contract for writing default effect and filter preset files into a folder, and for checking
 * whether any are missing. The write methods return the writer so that calls can be chained.
 */
using InteropDependencies.Effects;
using System.Collections.Generic;

namespace WPFCamtasia.Presets
{
    public interface IDefaultEffectsWriter
    {
        IDefaultEffectsWriter RecreateDirectory(string defaultEffectsDestinationPath);
        IDefaultEffectsWriter WriteAllDefaultEffects(string defaultEffectsDestinationPath,
            IEnumerable<EffectDef> defaultEffects);
        IDefaultEffectsWriter WriteAllDefaultFilters(string defaultEffectsDestinationPath,
            IEnumerable<string> colorLutNames);
        /// <summary>
        /// Returns true when at least one expected preset file is absent from the folder.
        /// </summary>
        bool AreAnyDefaultEffectsMissing(string defaultEffectsDestinationPath,
            IEnumerable<EffectDef> defaultEffects);
        bool AreAnyDefaultFiltersMissing(string defaultEffectsDestinationPath,
            IEnumerable<string> defaultFilterNames);
    }
}
