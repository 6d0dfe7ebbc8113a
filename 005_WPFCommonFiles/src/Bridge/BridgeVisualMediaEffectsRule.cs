/*
 * Supplies drop shadow, rounded corner and border effects, each paired with a thumbnail file name,
 * when the gate reports visual media, and an empty sequence otherwise. Effect names are plain
 * literals, while thumbnail names pass through NeverTranslate.
 */
using System.Collections.Generic;
using System.Linq;
using InteropDependencies.Bridge;
using static NeverTranslateNS.NeverTranslateClass;

namespace WPFCommonFiles.Bridge
{
    public class BridgeVisualMediaEffectsRule : IBridgeEffectsRule
    {
        /// <summary>
        /// A single static array, built once and returned to every caller.
        /// </summary>
        private static readonly IEnumerable<(string effectName, string thumbnailName)> _effects = new (string, string)[]
                {
                    ("DropShadow", NeverTranslate("DropShadow.png")),
                    ("RoundCorners", NeverTranslate("CornerRounding.png")),
                    ("Border", NeverTranslate("Border.png")),
                };
        public IEnumerable<(string, string)> GetEffects(IBridgeGate bridgeGate)
        {
            if (!bridgeGate.HasVisualMedia())
            {
                return Enumerable.Empty<(string, string)>();
            }

            return _effects;
        }
    }
}
