/*
 * Supplies the cursor and reflection effects for screen recordings as pairs of effect key and
 * image file name, or an empty sequence when the gate reports no screen recording.
 */
using System.Collections.Generic;
using System.Linq;
using InteropDependencies.Bridge;
using NeverTranslateNS;

namespace WPFCommonFiles.Bridge
{
    public class BridgeRecordingScreenEffectsRule : IBridgeRecordingEffectsRule
    {
        private static readonly IEnumerable<(string, string)> _effects = new[]
        {
            ("CursorColor", NeverTranslateClass.NeverTranslate("CursorColor.png")),
            ("CursorShadow",NeverTranslateClass.NeverTranslate("CursorShadow.png")),
            ("CursorHilight",NeverTranslateClass.NeverTranslate("CursorHighlight.png")),
            ("CursorScale",NeverTranslateClass.NeverTranslate("CursorScale.png")),
            ("Reflection",NeverTranslateClass.NeverTranslate("Reflection.png"))
        };

        public IEnumerable<(string, string)> GetEffects(IBridgeGate bridgeGate)
        {
            if (!bridgeGate.HasScreenRecording())
            {
                return Enumerable.Empty<(string, string)>();
            }

            // Returns the shared static array itself, so every caller gets the same instance.
            return _effects;
        }
    }
}
