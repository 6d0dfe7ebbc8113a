/*
 * Supplies eight cursor and click effects, but only when the gate reports a screen data recording;
 * otherwise the rule yields an empty sequence.
 */
using InteropDependencies.Bridge;
using System.Collections.Generic;
using System.Linq;
using static NeverTranslateNS.NeverTranslateClass;

namespace WPFCommonFiles.Bridge
{
    public class BridgeScreenRecordingEffectsRule : IBridgeEffectsRule
    {
        public IEnumerable<(string, string)> GetEffects(IBridgeGate bridgeGate)
            => bridgeGate.HasScreenDataRecording()
                ? _effects
                : Enumerable.Empty<(string Id, string Thumbnail)>();

        /// <summary>
        /// Each pair is an effect id and its thumbnail file name. The two don't always match, for
        /// example CursorPhysics uses KineticCursor.png and CursorHilight uses CursorHighlight.png,
        /// so neither can be derived from the other.
        /// </summary>
        private static readonly IEnumerable<(string Id, string Thumbnail)> _effects = new (string, string)[]
        {
            ("CursorColor", NeverTranslate("CursorColor.png")),
            ("CursorShadow", NeverTranslate("CursorShadow.png")),
            ("CursorHilight", NeverTranslate("CursorHighlight.png")),
            ("CursorScale", NeverTranslate("CursorScale.png")),
            ("CursorPhysics", NeverTranslate("KineticCursor.png")),
            ("CursorMotionBlur", NeverTranslate("CursorMotionBlur.png")),
            ("LeftClickScaling", NeverTranslate("ClickScaling.png")),
            ("Gradient", NeverTranslate("CursorGradient.png"))
        };
    }
}
