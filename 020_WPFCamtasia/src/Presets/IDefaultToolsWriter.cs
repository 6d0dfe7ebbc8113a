using System.Collections.Generic;
using InteropDependencies.Effects;

namespace WPFCamtasia.Presets
{
    /// <summary>
    /// Writes default effects, filters and dynamic captions to disk; each write returns the writer
    /// so calls can be chained.
    /// </summary>
    public interface IDefaultToolsWriter
    {
        /// <summary>
        /// RecreateDirectory ensures the defaultEffectsDestinationPath is empty. If the
        /// directory exists, make sure it is emptied out. If the directory does not exist,
        /// create it.
        /// </summary>
        /// <param name="defaultEffectsDestinationPath">The path used for reloading default template.</param>
        /// <returns>Instance so that calls can be chained.</returns>
        IDefaultToolsWriter RecreateDirectory(string defaultEffectsDestinationPath);

        /// <summary>
        /// Writes every given default effect under the destination path; call RecreateDirectory
        /// first so no stale files remain.
        /// </summary>
        IDefaultToolsWriter WriteAllDefaultEffects(
            string defaultEffectsDestinationPath,
            IEnumerable<EffectDef> defaultEffects);

        /// <summary>
        /// Writes one default filter per color LUT name under the destination path.
        /// </summary>
        IDefaultToolsWriter WriteAllDefaultFilters(
            string defaultEffectsDestinationPath,
            IEnumerable<string> colorLutNames);

        /// <summary>
        /// Dynamic captions take their own destination path, apart from the effects path.
        /// </summary>
        IDefaultToolsWriter WriteAllDefaultDynamicCaptions(
            string defaultDynamicCaptionsDestinationPath,
            IEnumerable<EffectDef> defaultDynamicCaptions);

        /// <summary>
        /// Returns true if any given default effect has no file under the path, so defaults can be
        /// rewritten.
        /// </summary>
        bool AreAnyDefaultEffectsMissing(
            string defaultEffectsDestinationPath,
            IEnumerable<EffectDef> defaultEffects);

        /// <summary>
        /// Filters are checked by name, matching the LUT names passed to WriteAllDefaultFilters.
        /// </summary>
        bool AreAnyDefaultFiltersMissing(
            string defaultEffectsDestinationPath,
            IEnumerable<string> defaultFilterNames);
    }
}
