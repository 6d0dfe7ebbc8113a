/*
 * Plain integer rectangle, an origin plus a size, that the screen-settings interop reads from and
 * fills.
 */
namespace CamtasiaRecorder.NativeMethods.RecorderInterop
{
    internal struct NativeRect
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public NativeRect(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }
    }
}
