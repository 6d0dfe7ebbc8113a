/*
 * Turns an audio sync finished status into a modal error dialog shown through the injected
 * reusable dialog wrapper. Success and cancel show nothing; every other status picks a message and
 * shows it under a shared title and error heading.
 */
using InteropDependencies.AudioSynchronizer;
using NeverTranslateNS;
using System;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;
using WPFElementsRes.Properties;

namespace WPFCommonFiles.AudioSynchronizer
{
  public class AudioSynchronizerErrorDisplayer : IAudioSynchronizerErrorDisplayer
  {
    private readonly IReusableDialogWrapper _reusableDialogWrapper;

    public AudioSynchronizerErrorDisplayer(IReusableDialogWrapper reusableDialogWrapper) => _reusableDialogWrapper = reusableDialogWrapper ?? throw new ArgumentNullException(nameof(reusableDialogWrapper));
    public void DisplayAudioSynchronizerErrorMessage(AudioSyncFinishedStatus status)
    {
      // Success and cancel are not failures, so no dialog appears for them.
      if (status == AudioSyncFinishedStatus.Success ||
          status == AudioSyncFinishedStatus.Cancel)
        return;

      // NoMatch and NegativeResult get their own texts; any other status falls back to the generic
      // failure text.
      var errorMessage = status switch
      {
        AudioSyncFinishedStatus.NoMatch => string.Format(Resources.IDS_SyncMedia_Match_Failed, "Camtasia Editor"),
        AudioSyncFinishedStatus.NegativeResult => Resources.IDS_SyncMedia_Negative_Start_Time,
        _ => string.Format(Resources.IDS_SyncMedia_Failed, "Camtasia Editor"),
      };
      var errorHeading = NeverTranslateClass.NeverTranslate(Resources.IDS_SyncMedia_Error_Heading + "\n\n" + errorMessage);
      _reusableDialogWrapper.ShowModal(Resources.IDS_SyncMedia_Title, errorHeading, MessageBoxContentImage.Error);
    }
  }
}
