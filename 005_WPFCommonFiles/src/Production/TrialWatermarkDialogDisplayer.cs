/*
 * Shows the trial-watermark dialog and returns the choice recorded in it. The constructor stores
 * seven dependencies and throws ArgumentNullException for any null one. ShowDialog builds a new
 * TrialWatermarkDlg from all of them, calls its ShowDialog, then reads GetResult.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using Prism.Events;
using InteropDependencies.Registration;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Dialogs;
using WPFCommonFiles.Identity;
using WPFCommonFiles.Interfaces;
using IRegistrationGate = InteropDependencies.Registration.IRegistrationGate;
using ITrialWatermarkGate = InteropDependencies.Registration.ITrialWatermarkGate;

namespace WPFCommonFiles.Production;

[ExcludeFromCodeCoverage]
public class TrialWatermarkDialogDisplayer : ITrialWatermarkDialogDisplayer
{
    public TrialWatermarkDialogDisplayer(ITrialWatermarkGate trialWatermarkGate, IIdentityService identityService,
        IEventAggregator eventAggregator, IRegistrationGate registrationGate, IProductUnlocker productUnlocker,
        IExportWatermarkDlgStringProvider exportWatermarkDlgStringProvider, ISimulateOffline simulateOffline)
    {
        _trialWatermarkGate = trialWatermarkGate ?? throw new ArgumentNullException(nameof(trialWatermarkGate));
        _identityService = identityService ?? throw new ArgumentNullException(nameof(identityService));
        _eventAggregator = eventAggregator ?? throw new ArgumentNullException(nameof(eventAggregator));
        _registrationGate = registrationGate ?? throw new ArgumentNullException(nameof(registrationGate));
        _productUnlocker = productUnlocker ?? throw new ArgumentNullException(nameof(productUnlocker));
        _exportWatermarkDlgStringProvider = exportWatermarkDlgStringProvider ??
                                            throw new ArgumentNullException(nameof(exportWatermarkDlgStringProvider));
        _simulateOffline = simulateOffline ?? throw new ArgumentNullException(nameof(simulateOffline));
    }

    public TrialWatermarkDlgResult ShowDialog()
    {
        // A new dialog is built on every call, so this class carries no dialog state from one call
        // to the next. Each stored dependency is passed through unchanged.
        var trialWatermarkDlg = new TrialWatermarkDlg(_trialWatermarkGate, _identityService, _eventAggregator,
            _registrationGate, _productUnlocker, _exportWatermarkDlgStringProvider, _simulateOffline);
        trialWatermarkDlg.ShowDialog();
        // GetResult is read only after ShowDialog returns, so it reflects what the dialog recorded
        // while it was open.
        return trialWatermarkDlg.GetResult();
    }

    private readonly ITrialWatermarkGate _trialWatermarkGate;
    private readonly IIdentityService _identityService;
    private readonly IEventAggregator _eventAggregator;
    private readonly IRegistrationGate _registrationGate;
    private readonly IProductUnlocker _productUnlocker;
    private readonly IExportWatermarkDlgStringProvider _exportWatermarkDlgStringProvider;
    private readonly ISimulateOffline _simulateOffline;
}
