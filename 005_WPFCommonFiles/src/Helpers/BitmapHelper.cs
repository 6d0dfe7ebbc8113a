namespace WPFCommonFiles.Helpers
{
    public static class BitmapHelper
    {
        /// <summary>
        /// Converts the Bitmap object into a BitmapSource
        /// </summary>
        /// <param name="bitmap">The Bitmap to convert</param>
        /// <returns>BitmapSource object for use in WPF controls</returns>
        public static System.Windows.Media.Imaging.BitmapSource ToBitmapSource(ObsaDex.Luma.Bitmap bitmap)
        {
            // checked turns an overflow in the casts or in stride times height into an
            // OverflowException, instead of a wrong size that would make BitmapSource.Create fail.
            checked
            {
                // The DPI is fixed at 96, so one bitmap pixel is one device-independent unit. The
                // buffer must already hold premultiplied BGRA data with the given stride.
                return System.Windows.Media.Imaging.BitmapSource.Create(
                    (int)bitmap.Width,
                    (int)bitmap.Height,
                    96,
                    96,
                    System.Windows.Media.PixelFormats.Pbgra32,
                    null,
                    bitmap.Buffer(),
                    (int)(bitmap.Stride * bitmap.Height),
                    bitmap.Stride);
            }
        }
    }

}
