using System.Diagnostics.CodeAnalysis;

namespace Selection.UI;

/// <summary>
/// Retrieve pixel shader capabilities for devices that implement pixel shader versions 2_0.
/// </summary>
[SuppressMessage(
    "Microsoft.Performance",
    "CA1812:AvoidUninstantiatedInternalClasses",
    Justification = "Marshalling will instantiate")]
public struct D3DPSHADERCAPS2_0
{
    /// <summary>
    /// Field order and types mirror the native layout for marshalling; reordering or removing a
    /// field corrupts every value after it.
    /// </summary>
    private readonly int Caps;
    private readonly int DynamicFlowControlDepth;
    private readonly int NumTemps;
    private readonly int StaticFlowControlDepth;
    private readonly int NumInstructionSlots;
}
