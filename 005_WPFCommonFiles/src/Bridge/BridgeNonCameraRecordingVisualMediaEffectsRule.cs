/*
 * Supplies the Reflection effect, but only when the gate reports visual media that is not a camera
 * recording; otherwise the rule yields an empty sequence.
 */
namespace WPFCommonFiles.Bridge
{
    using InteropDependencies.Bridge;
    using System.Collections.Generic;
    using System.Linq;
    using static NeverTranslateNS.NeverTranslateClass;

    public class BridgeNonCameraRecordingVisualMediaEffectsRule : IBridgeEffectsRule
    {
        public IEnumerable<(string, string)> GetEffects(IBridgeGate bridgeGate)
            => bridgeGate.HasAnyNonCameraRecordingVisualMedia()
                ? _effects
                : Enumerable.Empty<(string Id, string Thumbnail)>();

        /// <summary>
        /// Pairs of effect id and thumbnail file name, created once and shared by every instance.
        /// </summary>
        private static readonly IEnumerable<(string Id, string Thumbnail)> _effects = new (string, string)[]
        {
            ("Reflection", NeverTranslate("Reflection.png"))
        };
    }
}
