/*
 * Declares the integration's entry points: launching and continuing editing, generating audio from
 * a script URL or generating a script, unlinking, and an installed check. It also declares an
 * event for a completed send.
 */
using System;

namespace WPFCommonFiles.Audiate
{
    public interface IAudiateIntegration
    {
        event EventHandler SendToAudiateComplete;
        void EditInAudiate();
        bool IsAudiateInstalled();
        bool LaunchAudiateFromLinking();
        void LaunchGenerateAudio(Uri scriptURL);
        void LaunchGenerateScript(bool fromHomeHubWelcomeWindow);
        void LaunchAudiateFromRecorderFlyOut();
        void ContinueEditingInAudiate();
        void UnlinkFromAudiate();
        void StartEditAsText();
        void ContinueEditAsText();
    }
}
