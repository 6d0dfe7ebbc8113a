/*
 * Declares one call that shows the user an error message chosen by the status that synchronization
 * finished with.
 */
using InteropDependencies.AudioSynchronizer;
using NeverTranslateNS;
using System;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.AudioSynchronizer
{
    public interface IAudioSynchronizerErrorDisplayer
    {
        void DisplayAudioSynchronizerErrorMessage(AudioSyncFinishedStatus status);
    }
}
