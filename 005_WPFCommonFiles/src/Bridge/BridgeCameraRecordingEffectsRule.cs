/*
 * Supplies two camera-only effects, background removal and mask, as display name and image file
 * pairs, but only when the bridge gate reports a camera recording.
 */
using NeverTranslateNS;

namespace WPFCommonFiles.Bridge
{
    public class BridgeCameraRecordingEffectsRule : IBridgeEffectsRule
    {
        private static readonly IEnumerable<(string DisplayName, string Path)> _effects =
        [
            ("BackgroundRemoval", NeverTranslateClass.NeverTranslate("BackgroundRemoval.png")),
            ("Mask", NeverTranslateClass.NeverTranslate("Mask.png")),
        ];

        public IEnumerable<(string, string)> GetEffects(InteropDependencies.Bridge.IBridgeGate bridgeGate)
        {
            // Without a camera recording the result is empty. Otherwise the same static list is
            // returned on every call.
            if (!bridgeGate.HasCameraRecording())
            {
                return [];
            }
            return _effects;
        }
    }
}
