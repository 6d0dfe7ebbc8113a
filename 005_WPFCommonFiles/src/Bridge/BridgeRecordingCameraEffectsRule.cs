/*
 * Supplies the camera-only recording effects as pairs of effect key and image file name, or an
 * empty sequence when the gate reports no camera recording.
 */
using System.Collections.Generic;
using System.Linq;
using InteropDependencies.Bridge;
using NeverTranslateNS;

namespace WPFCommonFiles.Bridge
{
    public class BridgeRecordingCameraEffectsRule : IBridgeRecordingEffectsRule
    {
        private static readonly IEnumerable<(string, string)> _effects = new[]
        {
            ("BackgroundRemoval", NeverTranslateClass.NeverTranslate("BackgroundRemoval.png")),
            ("Mask", NeverTranslateClass.NeverTranslate("Mask.png"))
        };

        public IEnumerable<(string, string)> GetEffects(IBridgeGate bridgeGate)
        {
            if (!bridgeGate.HasCameraRecording())
            {
                return Enumerable.Empty<(string, string)>();
            }

            // Returns the shared static array itself, so every caller gets the same instance.
            return _effects;
        }
    }
}
