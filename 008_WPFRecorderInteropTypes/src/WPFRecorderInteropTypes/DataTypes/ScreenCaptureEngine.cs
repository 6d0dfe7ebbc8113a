/*
 * Capture engine values returned by the recorder gate; the default zero value is None_Engine.
 */
namespace WPFRecorderInteropTypes.DataTypes
{
    public enum ScreenCaptureEngine
    {
        None_Engine = 0,
        AUTO_Engine = 1,
        GDI_Engine = 2,
        DXGI_Engine = 3,
        WIN10_Engine = 4
    }
}
