using System.Collections.Generic;
using InteropDependencies.Bridge;

namespace WPFCommonFiles.Bridge
{
    /// <summary>
    /// Supplies the effects a bridge tab offers, as pairs of effect name and thumbnail, read
    /// through the given bridge gate.
    /// </summary>
    public interface IBridgeEffectsRule
    {
        IEnumerable<(string, string)> GetEffects(IBridgeGate bridgeGate);
    }
}
