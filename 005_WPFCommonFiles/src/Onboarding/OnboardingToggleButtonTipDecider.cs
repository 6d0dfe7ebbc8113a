/*
 * Shows the initial onboarding tooltip at most once, reacting to two aggregator events: a
 * recording-edited event and an imported zipped project. Both triggers end in
 * ShowInitialOnboardingTipForFirstTime. That method checks a flag in the editor's general config,
 * then sets the flag along with the tooltip state, so any later trigger returns early. The
 * zipped-project path first filters by file extension and then defers the call through the
 * dispatcher.
 */
using System;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Events;
using WPFCommonFiles.Project;
using Prism.Events;
using WPFSharedFiles.Services;

namespace WPFCommonFiles.Onboarding;

public class OnboardingToggleButtonTipDecider : IOnboardingToggleButtonTipDecider
{
	private readonly IOnboardingToolTips _onboardingToolTips;
	private readonly IEditorConfig _editorConfig;
	private readonly IEventAggregator _eventAggregator;
	private readonly IOpenProjectHelper _openProjectHelper;

	private readonly IDispatcherService _dispatcherService;

	public OnboardingToggleButtonTipDecider(
		IOnboardingToolTips onboardingToolTips,
		IEditorConfig editorConfig,
		IEventAggregator eventAggregator,
		IOpenProjectHelper openProjectHelper,
		IDispatcherService dispatcherService)
	{
		_onboardingToolTips = onboardingToolTips ?? throw new ArgumentNullException(nameof(onboardingToolTips));
		_editorConfig = editorConfig ?? throw new ArgumentNullException(nameof(editorConfig));
		_eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
		_openProjectHelper = openProjectHelper ?? throw new ArgumentNullException(nameof(openProjectHelper));
		_dispatcherService = dispatcherService ?? throw new ArgumentNullException(nameof(dispatcherService));
		
		// Subscriptions are made here, so events published before this object is constructed are
		// not seen.
		_eventAggregator.GetEvent<RevRecordingEditedInCamtasia>().Subscribe(AddedMediaFromRecorder);

		_eventAggregator.GetEvent<ImportedZippedProjectEvent>().Subscribe(ImportedZippedProject);
	}

	private void ImportedZippedProject(string zippedFilePath)
	{
		// Paths that fail the extension check show no tip.
		if (_openProjectHelper.HasValidCamtasiaOnlineProjectExtension(zippedFilePath))
		{
			_dispatcherService.BeginInvoke(new Action(OpenedTSCProjZip)); // sometimes project is gray so adding window beginInvoke to make sure it's updated before showing tooltip
		}
	}

	/// <summary>
	/// Initial Toggle onboarding button tip only happens once
	/// Helper to that a tooltip hasn't been shown yet
	/// </summary>
	private bool HasAlreadyShowInitialOnboardingToolTip()
	{
		return _editorConfig.GeneralConfig.HasShownInitialOnboardingTip;
	}
		
	private void ShowInitialOnboardingTipForFirstTime()
	{
		if (HasAlreadyShowInitialOnboardingToolTip())
		{
			return;
		}

		// The tooltip state is raised first and the config flag is then set; once the flag is set,
		// the check above turns every later call into a no-op.
		_onboardingToolTips.ShowingInitialOnboardingToolTip = true;
		_editorConfig.GeneralConfig.HasShownInitialOnboardingTip = true;
	}

	public void AddedMediaFromRecorder()
	{
		ShowInitialOnboardingTipForFirstTime();
	}

	public void OpenedTSCProjZip()
	{
		ShowInitialOnboardingTipForFirstTime();
	}
}
