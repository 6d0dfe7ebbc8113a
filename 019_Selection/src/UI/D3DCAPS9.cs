/*
 * Declares a blittable mirror of the native device-capabilities block so a single marshalled call
 * can fill it in place. LayoutKind.Sequential keeps the fields in declaration order, and each uint
 * and float is four bytes like the native fields. The two shader-caps structs are embedded by
 * value, so their own layouts become part of this one. Adding, removing, resizing or reordering
 * any field shifts every later offset, and the native call would then write values into the wrong
 * fields.
 */
using System.Runtime.InteropServices;

namespace Selection.UI;

/// <summary>
/// Direct3D 9 device capabilities, filled by <see cref="IDirect3D9.GetDeviceCaps"/>. The fields
/// mirror the native D3DCAPS9 in order and size, so the whole structure is marshalled.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public struct D3DCAPS9
{
    /// <summary>
    /// Must stay the first field, because the native call writes the device type at offset zero.
    /// </summary>
    public D3DDEVTYPE DeviceType;
    public uint AdapterOrdinal;
    /// <summary>
    /// The caps fields are bit masks, so test them with a bitwise AND against flag values rather
    /// than comparing for equality.
    /// </summary>
    public uint Caps;
    public uint Caps2;
    public uint Caps3;
    public uint PresentationIntervals;
    public uint CursorCaps;
    public uint DevCaps;
    public uint PrimitiveMiscCaps;
    public uint RasterCaps;
    public uint ZCmpCaps;
    public uint SrcBlendCaps;
    public uint DestBlendCaps;
    public uint AlphaCmpCaps;
    public uint ShadeCaps;
    public uint TextureCaps;
    public uint TextureFilterCaps;
    public uint CubeTextureFilterCaps;
    public uint VolumeTextureFilterCaps;
    public uint TextureAddressCaps;
    public uint VolumeTextureAddressCaps;
    public uint LineCaps;
    public uint MaxTextureWidth;
    public uint MaxTextureHeight;
    public uint MaxVolumeExtent;
    public uint MaxTextureRepeat;
    public uint MaxTextureAspectRatio;
    public uint MaxAnisotropy;
    /// <summary>
    /// The floats sit among uint fields with the same four-byte size, so swapping their types would
    /// keep the offsets but misread the values.
    /// </summary>
    public float MaxVertexW;
    public float GuardBandLeft;
    public float GuardBandTop;
    public float GuardBandRight;
    public float GuardBandBottom;
    public float ExtentsAdjust;
    public uint StencilCaps;
    public uint FVFCaps;
    public uint TextureOpCaps;
    public uint MaxTextureBlendStages;
    public uint MaxSimultaneousTextures;
    public uint VertexProcessingCaps;
    public uint MaxActiveLights;
    public uint MaxUserClipPlanes;
    public uint MaxVertexBlendMatrices;
    public uint MaxVertexBlendMatrixIndex;
    public float MaxPointSize;
    public uint MaxPrimitiveCount;
    public uint MaxVertexIndex;
    public uint MaxStreams;
    public uint MaxStreamStride;
    public uint VertexShaderVersion;
    public uint MaxVertexShaderConst;
    public uint PixelShaderVersion;
    public float PixelShader1xMaxValue;
    public uint DevCaps2;
    public float MaxNpatchTessellationLevel;
    /// <summary>
    /// Kept only to hold its slot; removing it would move every field below it.
    /// </summary>
    public uint Reserved5;
    public uint MasterAdapterOrdinal;
    public uint AdapterOrdinalInGroup;
    public uint NumberOfAdaptersInGroup;
    public uint DeclTypes;
    public uint NumSimultaneousRTs;
    public uint StretchRectFilterCaps;
    /// <summary>
    /// Embedded by value, so D3DVSHADERCAPS2_0 and D3DPSHADERCAPS2_0 must also mirror their native
    /// layouts exactly.
    /// </summary>
    public D3DVSHADERCAPS2_0 VS20Caps;
    public D3DPSHADERCAPS2_0 PS20Caps;
    public uint VertexTextureFilterCaps;
    public uint MaxVShaderInstructionsExecuted;
    public uint MaxPShaderInstructionsExecuted;
    public uint MaxVertexShader30InstructionSlots;
    /// <summary>
    /// Last field; nothing may follow it unless the native structure has it too.
    /// </summary>
    public uint MaxPixelShader30InstructionSlots;
}
