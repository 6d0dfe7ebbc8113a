/*
 * Forwards camera-preview show, stop and mirror calls to the recorder for a preview window handle.
 * When a preview is shown, the mirror setting is read from the recorder options. Show and stop
 * calls are skipped for a zero handle; SetMirror is not.
 */
using System;
using CamtasiaRecorder.NativeMethods.RecorderInterop;
using CamtasiaRecorder.Options;

namespace CamtasiaRecorder.Camera;

public class CameraPreviewController
{
    public CameraPreviewController(IRecorder recorder, RecorderOptions recorderOptions)
    {
        _recorder = recorder ?? throw new ArgumentNullException(nameof(recorder));
        _recorderOptions = recorderOptions ?? throw new ArgumentNullException(nameof(recorderOptions));
    }

    public void SetMirror(IntPtr previewHwnd, bool mirror)
    {
        _recorder.SetCameraPreviewMirror(previewHwnd, mirror);
    }

    /// <summary>
    /// Does the same as ShowCameraPreview when isVisible is true, and the same as StopCameraPreview
    /// when it is false.
    /// </summary>
    public void UpdateCameraPreview(bool isVisible, IntPtr previewHWND)
    {
        if (previewHWND != IntPtr.Zero)
        {
            if (isVisible)
            {
                // The mirror option is read at show time, so a later change to it applies only on
                // the next show or through SetMirror.
                var option = _recorderOptions.Get<bool>(OptionIds.MirrorCamera);
                _recorder.ShowCameraPreview(previewHWND, option.Value);
            }
            else
            {
                _recorder.StopCameraPreview(previewHWND);
            }
        }
    }

    public void StopCameraPreview(IntPtr previewHWND)
    {
        if (previewHWND != IntPtr.Zero)
        {
            _recorder.StopCameraPreview(previewHWND);
        }
    }

    public void ShowCameraPreview(IntPtr previewHWND)
    {
        if (previewHWND != IntPtr.Zero)
        {
            var mirror = _recorderOptions.Get<bool>(OptionIds.MirrorCamera);
            _recorder.ShowCameraPreview(previewHWND, mirror.Value);
        }
    }

    private readonly IRecorder _recorder;
    private readonly RecorderOptions _recorderOptions;
}
