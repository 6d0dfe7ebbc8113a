/*
 * Declares a media preview service. It is initialized either from a transition name with left and
 * right media files or from a media or project name. It then offers playback, seeking by a long
 * time value, a duration query and an event that delivers video frames.
 */
using System;

namespace WPFCommonFiles.Interfaces
{
    public interface IPreviewManager
    {
        void CreatePreviewManager();
        bool ChangeTransitionNameOnTransitionService(string transitionName);
        bool InitServiceWithTransitionName(string transitionName, string leftMediaFileName, string rightMediaFileName, bool forceSoftwareMode, bool audioOnly);
        bool InitServiceWithMediaOrProjectName(string srcMediaOrProjectName, bool forceSoftwareMode, bool audioOnly);
        void Stop();
        void Play();
        void Pause();
        bool IsRunning();
        bool SeekToTime(long seekTime);
        long GetTimelineDuration();
        event EventHandler<VideoFrameEventArgs> ReceivedVideoFrameMessage;
    }
}
