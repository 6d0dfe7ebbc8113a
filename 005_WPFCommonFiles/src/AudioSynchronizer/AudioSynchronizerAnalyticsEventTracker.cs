/*
 * Forwards the two automatic media sync events, initiated and failed, to the injected analytics
 * gate, both under the media bin category; the constructor rejects a null gate, so neither
 * tracking call can reach a null gate.
 */
using CamtasiaGeneration.Analytics;
using InteropDependencies.Analytics;
using System;

namespace WPFCommonFiles.AudioSynchronizer
{
  public class AudioSynchronizerAnalyticsEventTracker : IAudioSynchronizerAnalyticsEventTracker
  {
    private readonly IAnalyticsGate _analyticsGate;

    public AudioSynchronizerAnalyticsEventTracker(IAnalyticsGate analyticsGate) => _analyticsGate = analyticsGate ?? throw new ArgumentNullException(nameof(analyticsGate));
    public void TrackAudioSyncMediaInitiated() => _analyticsGate.Track(AnalyticsCategoryTypes.MediaBin, AnalyticsEventTypes.Auto_Sync_Media_Initiated);
    public void TrackAudioSyncMediaFailed() => _analyticsGate.Track(AnalyticsCategoryTypes.MediaBin, AnalyticsEventTypes.Auto_Sync_Media_Failed);
  }
}
