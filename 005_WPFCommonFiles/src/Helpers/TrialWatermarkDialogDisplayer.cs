/*
 * Decides whether the trial watermark dialog is needed before running a production action. When
 * the gate reports that no watermark is needed, the action runs at once. Otherwise the modal
 * dialog is shown, its result is read afterwards, and the action runs unless the user chose to
 * cancel.
 */
using System;
using InteropDependencies.ExternalWebAccess;
using InteropDependencies.Registration;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.Interfaces;
using ITrialWatermarkGate = InteropDependencies.Registration.ITrialWatermarkGate;
using IUrlLauncherGate = InteropDependencies.ExternalWebAccess.IUrlLauncherGate;

namespace WPFCommonFiles.Helpers
{
	public class TrialWatermarkDialogDisplayer
	{
		readonly ITrialWatermarkGate _trialWatermarkGate;
		readonly Action _continueToProductionAction;
		readonly ITrialWatermarkDlg _trialWatermarkDialog;

		public TrialWatermarkDialogDisplayer(ITrialWatermarkGate watermarkGate, IUrlLauncherGate urlLauncherGate, IProductUnlocker unlocker,
			Action continueToProductionAction)
			: this(watermarkGate, continueToProductionAction, new TrialWatermarkDlg(watermarkGate, urlLauncherGate, unlocker))
		{
		}

		/// <summary>
		/// Takes the dialog from the caller, so any ITrialWatermarkDlg can stand in for the real
		/// one that the other constructor builds.
		/// </summary>
		public TrialWatermarkDialogDisplayer(ITrialWatermarkGate watermarkGate, Action continueToProductionAction,
			ITrialWatermarkDlg trialWatermarkDlg)
		{
			_trialWatermarkGate = watermarkGate;
			_continueToProductionAction = continueToProductionAction;
			_trialWatermarkDialog = trialWatermarkDlg;
		}

		public void ShowTrialWatermarkDialogIfNecessary()
		{
			if (!_trialWatermarkGate.ShouldUseTrialWatermark())
			{
				_continueToProductionAction.Invoke();
				return;
			}
			_trialWatermarkDialog.ShowDialog();
			var result = _trialWatermarkDialog.GetResult();
			bool production = false;
			switch (result)
			{
				case TrialWatermarkDlgResult.ProduceWithoutWatermark:
				case TrialWatermarkDlgResult.ProduceWithWatermark:
					production = true;
					break;
				case TrialWatermarkDlgResult.CancelProduction:
					break;
				// Values outside the enum also proceed, so only an explicit CancelProduction stops
				// the action.
				default:
					production = true;
					break;
			}
			if (production)
			{
				_continueToProductionAction.Invoke();
			}
		}
	}
}
