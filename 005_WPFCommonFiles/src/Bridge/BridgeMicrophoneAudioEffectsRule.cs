/*
 * Supplies the microphone noise-removal effect, but only when the gate reports that the project
 * has microphone audio; otherwise the rule yields an empty sequence.
 */
namespace WPFCommonFiles.Bridge
{
    using InteropDependencies.Bridge;
    using System.Collections.Generic;
    using System.Linq;
    using static NeverTranslateNS.NeverTranslateClass;

    public class BridgeMicrophoneAudioEffectsRule : IBridgeEffectsRule
    {
        public IEnumerable<(string, string)> GetEffects(IBridgeGate bridgeGate)
        {
            return bridgeGate.HasMicrophoneAudio()
                ? _effects
                : Enumerable.Empty<(string Id, string Thumbnail)>();
        }

        /// <summary>
        /// Each pair holds an effect id and its thumbnail file name. The array is static, so every
        /// instance returns the same sequence.
        /// </summary>
        private static readonly IEnumerable<(string Id, string Thumbnail)> _effects = new (string, string)[]
        {
            ("VSTEffect-DFN3NoiseRemoval", NeverTranslate("AINoiseRemoval.png"))
        };
    }
}
