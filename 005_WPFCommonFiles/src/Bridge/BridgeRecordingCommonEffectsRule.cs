/*
 * Supplies the effects shared by both kinds of recording, each a pair of effect key and image file
 * name. They are returned when the gate reports a camera or a screen recording, and an empty
 * sequence is returned when it reports neither.
 */
using System.Collections.Generic;
using System.Linq;
using InteropDependencies.Bridge;
using NeverTranslateNS;

namespace WPFCommonFiles.Bridge
{
    public class BridgeRecordingCommonEffectsRule : IBridgeRecordingEffectsRule
    {
        private static readonly IEnumerable<(string, string)> _effects = new[]
        {
            ("DropShadow", NeverTranslateClass.NeverTranslate("DropShadow.png")),
            ("RoundCorners",NeverTranslateClass.NeverTranslate("CornerRounding.png")),
            ("Border",NeverTranslateClass.NeverTranslate("Border.png"))
        };

        public IEnumerable<(string, string)> GetEffects(IBridgeGate bridgeGate)
        {
            bool canApplyEffects()
            {
                return bridgeGate.HasCameraRecording() || bridgeGate.HasScreenRecording();
            }

            if (!canApplyEffects())
            {
                return Enumerable.Empty<(string, string)>();
            }

            return _effects;
        }
    }
}
