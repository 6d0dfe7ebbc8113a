/*
 * Holds one camera mode as width, height and a float frame rate; the constructor sets all three,
 * and each stays settable afterwards.
 */
namespace WPFRecorderInteropTypes.DataTypes
{
    public class CameraFormat
    {
        public CameraFormat(int width, int height, float frameRate)
        {
            CameraWidth = width;
            CameraHeight = height;
            CameraFrameRate = frameRate;
        }

        public int CameraWidth
        {
            get; set;
        }

        public int CameraHeight
        {
            get; set;
        }

        public float CameraFrameRate
        {
            get; set;
        }
    }
}
