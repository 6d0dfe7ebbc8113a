/*
 * Chooses between TrialWatermarkService and NoTrialWatermarkService each time it is used. The
 * gate's ShouldUseTrialWatermark is asked again on every call, and the creator delegate is invoked
 * with the matching type. So both interface methods forward to a service resolved at call time,
 * and a change in the gate applies from the next call.
 */
using System;
using InteropDependencies.Registration;
using ObsaDex.Luma;

namespace WPFCommonFiles.Production;

public class TrialWatermarkServiceProxy : ITrialWatermarkService
{
    public TrialWatermarkServiceProxy(ITrialWatermarkGate trialWatermarkGate, TrialWatermarkServiceCreatorFunc trialWatermarkServiceCreator)
    {
        _trialWatermarkGate = trialWatermarkGate ?? throw new ArgumentNullException(nameof(trialWatermarkGate));
        _trialWatermarkServiceCreator = trialWatermarkServiceCreator ?? throw new ArgumentNullException(nameof(trialWatermarkServiceCreator));
    }

    /// <summary>
    /// This is evaluated on each access, not cached, so every call invokes the creator delegate
    /// again.
    /// </summary>
    private ITrialWatermarkService TrialWatermarkService => _trialWatermarkGate.ShouldUseTrialWatermark()
        ? _trialWatermarkServiceCreator(typeof(TrialWatermarkService))
        : _trialWatermarkServiceCreator(typeof(NoTrialWatermarkService));

    public TrialWatermarkDlgResult CheckForTrialWatermark()
    {
        return TrialWatermarkService.CheckForTrialWatermark();
    }

    public void AddTrialWatermarkToProject(ProjectInternal project, string outputDirectory)
    {
        TrialWatermarkService.AddTrialWatermarkToProject(project, outputDirectory);
    }

    private readonly ITrialWatermarkGate _trialWatermarkGate;
    private readonly TrialWatermarkServiceCreatorFunc _trialWatermarkServiceCreator;
}
