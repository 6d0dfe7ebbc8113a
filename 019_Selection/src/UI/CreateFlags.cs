namespace Selection.UI;

/// <summary>
/// Direct3D 9 creation flags.
/// </summary>
[Flags]
public enum CreateFlags
{
    /// <summary>
    /// Floating point unit calculations may be performed in single precision or double precision.
    /// </summary>
    D3DCREATE_FPU_PRESERVE = 0x00000002,
    /// <summary>
    /// The interface can be safely called from multiple threads without having to use an external synchronization mechanism.
    /// </summary>
    D3DCREATE_MULTITHREADED = 0x00000004,
    /// <summary>
    /// Calculates vertex effects in hardware. The device will be a pure device.
    /// All other vertex calculations must be performed using hardware vertex shaders.
    /// </summary>
    D3DCREATE_PUREDEVICE = 0x00000010,
    /// <summary>
    /// Forces software vertex processing.
    /// </summary>
    D3DCREATE_SOFTWARE_VERTEXPROCESSING = 0x00000020,
    /// <summary>
    /// Forces hardware vertex processing. If this device doesn't support hardware vertex processing,
    /// <see cref="IDirect3D9.CreateDevice(Int32, D3DDEVTYPE, IntPtr, CreateFlags, ref IntPtr, out IntPtr)"/> returns
    /// <see cref="Result.ErrorInvalidCall"/>
    /// </summary>
    D3DCREATE_HARDWARE_VERTEXPROCESSING = 0x00000040,
    /// <summary>
    /// Specifies that vertex processing is done in hardware for this device.
    /// <see cref="D3DCREATE_HARDWARE_VERTEXPROCESSING"/>.
    /// </summary>
    D3DCREATE_MIXED_VERTEXPROCESSING = 0x00000080,
    /// <summary>
    /// Disables the management of the resource by Direct3D.
    /// </summary>
    D3DCREATE_DISABLE_DRIVER_MANAGEMENT = 0x00000100,
    /// <summary>
    /// Creating a device with this flag indicates that all rendering will be performed on adapters in an adapter group.
    /// </summary>
    D3DCREATE_ADAPTERGROUP_DEVICE = 0x00000200,
    /// <summary>
    /// Create a device that disables the driver management of the resource.
    /// </summary>
    D3DCREATE_DISABLE_DRIVER_MANAGEMENT_EX = 0x00000400
}
