using System.Collections.Generic;

namespace CamtasiaRecorder.Camera
{
    /// <summary>
    /// The video formats a camera offers.
    /// </summary>
    public interface ICameraFormatProvider
    {
        List<CameraFormat> RetrieveCameraFormats(string cameraId);
    }
}
