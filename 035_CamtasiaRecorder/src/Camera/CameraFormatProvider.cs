/*
 * Caches camera format lists per camera id, so the recorder is asked at most once for each id.
 */
using System;
using System.Collections.Generic;
using CamtasiaRecorder.NativeMethods.RecorderInterop;

namespace CamtasiaRecorder.Camera;

public class CameraFormatProvider : ICameraFormatProvider
{
    public CameraFormatProvider(IRecorder recorder)
    {
        _recorder = recorder ?? throw new ArgumentNullException(nameof(recorder));
    }

    public List<CameraFormat> RetrieveCameraFormats(string cameraId)
    {
        // On a miss, the recorder's list is stored as returned, even when it is empty. Later calls
        // hand back that same list instance, so a caller that changes it changes the cache. A null
        // id throws from the dictionary lookup.
        if (_cameraFormats.ContainsKey(cameraId) == false)
        {
            _cameraFormats[cameraId] = _recorder.RetrieveCameraFormats(cameraId);
        }

        return _cameraFormats[cameraId];
    }

    private readonly IRecorder _recorder;
    private Dictionary<string, List<CameraFormat>> _cameraFormats = new();
}
