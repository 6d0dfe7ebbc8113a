/*
 * Guards a production run. An empty timeline, checked only when producingTimeline is true, shows a
 * message and stops. A license state that requires exit ends the process. Otherwise the trial
 * watermark displayer decides whether productionAction runs.
 */
using System;
using InteropDependencies;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;

namespace WPFCommonFiles.Helpers
{
	public static class ProductionHelper
	{
		public static void Produce(IEditorInterop editorInterop, ILicenseState licenseState,
			Action productionAction, bool producingTimeline = true)
		{
			if (producingTimeline && editorInterop.IsTimelineEmpty())
			{
				editorInterop.ShowMessageCannotProduceEmptyTimeline();
				return;
			}

			if (licenseState.ShouldExit())
			{
				editorInterop.LaunchGenuineObsaDexSoftwareIfNeeded();
				// Exit ends the process, so nothing below runs on this path.
				Environment.Exit(-1);
			}

			var dialogDisplayer = new TrialWatermarkDialogDisplayer(editorInterop.GetTrialWatermarkGate(),
				editorInterop.GetUrlLauncherGate(), licenseState.GetUnlocker(), productionAction);
			dialogDisplayer.ShowTrialWatermarkDialogIfNecessary();
		}
	}
}
