using System.Diagnostics.CodeAnalysis;

namespace Selection.UI;

/// <summary>
/// Retrieve vertex shader capabilities for devices that conform to
/// the Direct3D 9 specification for software vertex shader level 2.0.
/// </summary>
[SuppressMessage(
    "Microsoft.Performance",
    "CA1812:AvoidUninstantiatedInternalClasses",
    Justification = "Marshalling will instantiate")]
public struct D3DVSHADERCAPS2_0
{
    /// <summary>
    /// Field order and types mirror the native layout for marshalling; this structure has no
    /// instruction slot field, unlike the pixel shader one.
    /// </summary>
    private readonly Int32 Caps;
    private readonly Int32 DynamicFlowControlDepth;
    private readonly Int32 NumTemps;
    private readonly Int32 StaticFlowControlDepth;
}
