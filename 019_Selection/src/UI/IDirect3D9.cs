using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using System.Security;

namespace Selection.UI;

/// <summary>
/// IDirect3D9 interface.
/// </summary>
[ComImport]
[Guid("81BDCBCA-64D4-426d-AE8D-AD0147F4275C")]
[InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
[SuppressUnmanagedCodeSecurity]
public interface IDirect3D9
{
    /// <summary>
    /// Initialize the software module.
    /// </summary>
    /// <param name="pInitializeFunction">Module initialization function.</param>
    /// <returns>If the method succeeds, the return value is <see cref="Result.Ok"/>. If the method fails, the return value is <see cref="Result.ErrorInvalidCall"/>.</returns>
    [PreserveSig]
    [SuppressUnmanagedCodeSecurity]
    Int32 RegisterSoftwareDevice([In][Out] IntPtr pInitializeFunction);

    /// <summary>
    /// Retrieves the number of adapters on the system.
    /// </summary>
    /// <returns>Returns the number of adapters on the system.</returns>
    [PreserveSig]
    [SuppressUnmanagedCodeSecurity]
    Int32 GetAdapterCount();

    /// <summary>
    /// Obtains driver information about a specified display adapter.
    /// </summary>
    /// <param name="Adapter">Ordinal number that denotes the display adapter.</param>
    /// <param name="Flags">For the current version of Direct3D, the only meaningful flag is 0x1, where this flag informs the method to return WHQL information if available.
    /// If WHQL information is not available, this method will return without filling in the members of the adapter identifier.</param>
    /// <param name="pIdentifier">Pointer to a IDirect3D9.D3DADAPTER_IDENTIFIER structure that holds the screen adapter information.</param>
    /// <returns>If the method succeeds, the return value is D3D_OK. If the method fails, the return value is IDirect3D9.D3DERR_INVALIDCALL.</returns>
    [PreserveSig]
    [SuppressUnmanagedCodeSecurity]
    Int32 GetAdapterIdentifier(UInt32 Adapter, UInt32 Flags, IntPtr pIdentifier);

    /// <summary>
    /// Query the device to find out how many adapter display modes it supports.
    /// </summary>
    /// <param name="Adapter">Ordinal number that denotes the display adapter.</param>
    /// <param name="Format">Adapter format for which information is requested</param>
    /// <returns>Number of modes the adapter supports.</returns>
    [PreserveSig]
    [SuppressUnmanagedCodeSecurity]
    UInt32 GetAdapterModeCount(UInt32 Adapter, D3DFORMAT Format);

    /// <summary>
    /// Enumerate the mode supported by the adapter
    /// </summary>
    /// <param name="Adapter">Ordinal number that denotes the display adapter.</param>
    /// <param name="Format">Adapter format for which information is requested</param>
    /// <param name="Mode">Index of mode to retrieve</param>
    /// <param name="pMode">Pointer to a IDirect3D9.D3DDISPLAYMODE structure that receives the display mode.</param>
    /// <returns>If the method succeeds, the return value is D3D_OK. If the method fails, the return value is IDirect3D9.D3DERR_INVALIDCALL.</returns>
    [PreserveSig]
    [SuppressUnmanagedCodeSecurity]
    Int32 EnumAdapterModes(UInt32 Adapter, D3DFORMAT Format, UInt32 Mode, out D3DDISPLAYMODE pMode);

    /// <summary>
    /// Obtains the current display mode of the device that represents the display adapter.
    /// </summary>
    /// <param name="Adapter">Ordinal number that denotes the display adapter.</param>
    /// <param name="Format">IDirect3D9.D3DDISPLAYMODE structure that receives the current display mode.</param>
    /// <returns>If the method succeeds, the return value is fills the passed reference.
    /// If the method fails, the return value is IDirect3D9.D3DERR_INVALIDCALL.</returns>
    [PreserveSig]
    [SuppressUnmanagedCodeSecurity]
    Int32 GetAdapterDisplayMode(UInt16 Adapter, out D3DDISPLAYMODE Format);

    /// <summary>
    /// Verifies whether a device supports a specified type of rasterization.
    /// </summary>
    /// <returns>Always return if the display format is compatible with the device.</returns>
    [PreserveSig]
    Int32 CheckDeviceType();

    /// <summary>
    /// Verifies whether a device supports a specified type of rasterization.
    /// </summary>
    /// <returns>Always return if the display format is compatible with the device.</returns>
    [PreserveSig]
    Int32 CheckDeviceFormat();

    /// <summary>
    /// Determines if a multisample type is available on a device.
    /// </summary>
    /// <returns>Always return if the display format is compatible with the device.</returns>
    [PreserveSig]
    Int32 CheckDeviceMultiSampleType();

    /// <summary>
    /// Determines whether a depth-stencil format is compatible with a render-target format
    /// in a particular display mode.
    /// </summary>
    /// <returns>Always return if the display format is compatible with the device.</returns>
    [PreserveSig]
    Int32 CheckDepthStencilMatch();

    /// <summary>
    /// Determines if a device can perform an operation on surfaces created in a given format and switch to another specified format.
    /// </summary>
    /// <returns>Always return if the display format is compatible with the device.</returns>
    [PreserveSig]
    Int32 CheckDeviceFormatConversion();

    /// <summary>
    /// Obtains device capabilities.
    /// </summary>
    /// <param name="Adapter">Ordinal number that denotes the display adapter.</param>
    /// <param name="DeviceType">Device type.</param>
    /// <param name="caps">IDirect3D9.D3DCAPS9 structure to be filled with device capabilities.</param>
    [PreserveSig]
    void GetDeviceCaps(UInt32 Adapter, D3DDEVTYPE DeviceType, ref D3DCAPS9 caps);

    /// <summary>
    /// Returns the handle of the monitor associated with the Direct3D object.
    /// </summary>
    /// <param name="Adapter">Ordinal number that denotes the display adapter.</param>
    /// <returns>Returns the HMONITOR associated with the adapter.</returns>
    [PreserveSig]
    [SuppressUnmanagedCodeSecurity]
    IntPtr GetAdapterMonitor(UInt32 Adapter);

    /// <summary>
    /// Creates a device to represent the display adapter.
    /// </summary>
    /// <param name="Adapter">Ordinal number that denotes the display adapter.</param>
    /// <param name="DeviceType">Device type.</param>
    /// <param name="hFocusWindow">Window associated with the device.</param>
    /// <param name="BehaviorFlags">Control how vertex processing is handled.</param>
    /// <param name="pPresentationParameters">D3DDISPLAYMODE structure, that contains the description of the back buffers
    /// and other properties of the device to be created.</param>
    /// <param name="ppReturnedDeviceInterface">Address of DeviceBase structure to which the function returns a pointer
    /// of the created device on success.</param>
    /// <returns>If the method succeeds, the return value is D3D_OK.
    /// If the method fails, the return value is IDirect3D9.D3DERR_INVALIDCALL.</returns>
    [PreserveSig]
    [SuppressUnmanagedCodeSecurity]
    Int32 CreateDevice(Int32 Adapter, D3DDEVTYPE DeviceType, IntPtr hFocusWindow, CreateFlags BehaviorFlags, [In][Out] ref IntPtr pPresentationParameters, out IntPtr ppReturnedDeviceInterface);

}
