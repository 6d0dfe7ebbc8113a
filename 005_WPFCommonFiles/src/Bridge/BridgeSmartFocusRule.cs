/*
 * Offers the single SmartFocus effect entry, a name and image file pair, only when the gate
 * reports that smart focus is possible, and an empty sequence otherwise.
 */
using System.Collections.Generic;
using System.Linq;
using NeverTranslateNS;

namespace WPFCommonFiles.Bridge
{
    public class BridgeSmartFocusRule : WPFCommonFiles.Bridge.IBridgeEffectsRule
    {
        private static readonly IEnumerable<(string EffectName, string EffectFileName)> _effects = new[]
        {
            (NeverTranslateClass.NeverTranslate("SmartFocus"), NeverTranslateClass.NeverTranslate("SmartFocus.png"))
        };

        public IEnumerable<(string, string)> GetEffects(InteropDependencies.Bridge.IBridgeGate bridgeGate)
        {
            // The shared static array itself is returned, not a copy.
            return bridgeGate.CanHaveSmartFocus() ? _effects : Enumerable.Empty<(string, string)>();
        }
    }
}
