// Stand-in for the native engine's file information gate: a file is an animated GIF when it is an
// image with more than one frame in time.
using System.Drawing;
using System.Drawing.Imaging;
using WPFCommonFiles.Interfaces;

namespace Editor
{
    public class FileInfoProviderGate : IFileInfoProviderGate
    {
        public bool IsAnimatedGIF(string fileName)
        {
            try
            {
                using var image = Image.FromFile(fileName);
                return image.RawFormat.Equals(ImageFormat.Gif) && image.GetFrameCount(FrameDimension.Time) > 1;
            }
            catch
            {
                return false;
            }
        }
    }
}
