/*
 * Mutable record of one camera mode: width, height and a float frame rate.
 */
namespace CamtasiaRecorder.Camera;

public class CameraFormat
{
    public CameraFormat(int width, int height, float frameRate)
    {
        CameraWidth = width;
        CameraHeight = height;
        CameraFrameRate = frameRate;
    }

    public int CameraWidth { get; set; }

    public int CameraHeight { get; set; }

    public float CameraFrameRate { get; set; }
}
