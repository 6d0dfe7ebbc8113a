/*
 * Extends the frame-grabber contract with transition, effect and dynamic-caption preview sources,
 * plus play, pause and a running check.
 */
namespace ObsaDex.Luma.CSRenderLib.Interfaces;

public interface IPreviewManager : IFrameGrabberManager
{
    bool InitServiceWithTransitionName(string transitionName, string leftMediaFileName, string rightMediaFileName, float previewWidth, float previewHeight);   
    bool InitServiceWithEffectAndBaseProject(string baseProjectPath, string effectPath);
    bool InitServiceWithDynamicCaptionAndBaseProject(string baseProjectPath, string dynamicCaptionPath);

    void Play();
    void Pause();
    bool IsRunning();
}
