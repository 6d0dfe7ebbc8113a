/*
 * Declares paired request methods and events for asking that the recent recording or recent
 * project lists be updated.
 */
using System;

namespace WPFCommonFiles.UserContent
{
    public interface IRecentContentMediator
    {
        void RequestRecentRecordingUpdate();
        void RequestRecentProjectUpdate();

        event EventHandler RecentRecordingUpdateRequested;
        event EventHandler RecentProjectUpdateRequested;
    }
}
