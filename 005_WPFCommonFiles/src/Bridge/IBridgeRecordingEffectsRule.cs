/*
 * Contract that yields a sequence of string pairs computed from the given bridge gate.
 */
using System.Collections.Generic;
using InteropDependencies.Bridge;

namespace WPFCommonFiles.Bridge
{
    public interface IBridgeRecordingEffectsRule
    {
        IEnumerable<(string, string)> GetEffects(IBridgeGate bridgeGate);
    }
}
