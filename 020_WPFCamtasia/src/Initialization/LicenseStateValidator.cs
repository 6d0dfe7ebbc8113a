using System;
using System.Threading.Tasks;
using NeverTranslateNS;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Extensibility.Dialogs;
using WPFCommonFiles.Identity;
using WPFCommonFiles.Interfaces;
using WPFElementsRes.Properties;
using SharedManagedTypes.Logging;

namespace WPFCamtasia.Initialization;

public class LicenseStateValidator : ILicenseStateValidator
{
    private readonly ILicenseState _licenseState;
    private readonly IIdentityService _identityService;
    private readonly InteropDependencies.Registration.IRegistrationGate _registrationGate;
    private readonly IErrorLogger _errorLogger;
    private readonly IDialogDisplayer _dialogDisplayer;
    
    private TaskCompletionSource<bool> _licenseCheckTaskCompletionSource = new();
    private bool _finishedStartupCheck;

    public LicenseStateValidator(ILicenseState licenseState, IIdentityService identityService, 
        InteropDependencies.Registration.IRegistrationGate registrationGate, IErrorLogger errorLogger,
        IDialogDisplayer dialogDisplayer)
    {
        _licenseState = licenseState ?? throw new ArgumentNullException(nameof(licenseState));
        _identityService = identityService ?? throw new ArgumentNullException(nameof(identityService));
        _registrationGate = registrationGate ?? throw new ArgumentNullException(nameof(registrationGate));
        _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
        _dialogDisplayer = dialogDisplayer ?? throw new ArgumentNullException(nameof(dialogDisplayer));
        
        // Any later sign-out sends the user back through the licence dialog.
        _identityService.SignedOut += IdentityServiceSignedOut;
    }

    /// <summary>
    /// Kill date check; always reports that the app has not expired.
    /// </summary>
    public static bool ExpiredKillDate()
    {
        return false;
    }

    /// <summary>
    /// Lets the calling code know when this class is finished with startup checks.
    /// </summary>
    public Task WaitUntilReadyAsync() 
        => _finishedStartupCheck ? Task.CompletedTask : _licenseCheckTaskCompletionSource.Task;
    
    /// <summary>
    /// Run the registration and license validation checks needed to start the app.
    /// </summary>
    public bool ValidateRegistration()
    {
		// Returning early here also keeps the completion source from being set twice, which would
		// throw InvalidOperationException.
		if (_finishedStartupCheck)
		{
			return true;
		}
        
        if (ExpiredKillDate())
        {
            _dialogDisplayer.DisplayMessageBox("Camtasia Editor",
                string.Format(Resources.IDS_KillDate_Expired, "Camtasia Editor"),
                MessageBoxContentImage.Error);
            _licenseState.CloseApp();
            return false;
        }
        
        // Sign the customer into the account if we have info on disk.
        _identityService.ActivateWithAccountOnStartup();
        
        var isRegistrationValid = _registrationGate.IsRegistrationValid();
        var isLicenseNeedsRefresh = _registrationGate.NeedAlertForLicenseNeedsRefresh();
        _errorLogger.LogInformation(NeverTranslateClass.NeverTranslate(
            $"isRegistrationValid: {isRegistrationValid}; licenseNeedsRefresh: {isLicenseNeedsRefresh}"));

        // If reg is valid and license does not need refreshed on startup, then go ahead and start the app.
        if (isRegistrationValid && !isLicenseNeedsRefresh)
        {
            // The flag is set before SetResult because continuations can run inline inside
            // SetResult, and any that call WaitUntilReadyAsync then get a completed task.
            _finishedStartupCheck = true;
            _licenseCheckTaskCompletionSource.SetResult(true);
            return true;
        }
        
        // Not registered (or the licence needs a refresh): first the identity window that the
        // user's profile calls for at startup (the trial welcome for a new user).
        (_identityService as IdentityIntegration.IdentityServiceIntegration)?.ShowIdentityWindowAtStartUp();

        var result = ValidateLicenseState();
        // ValidateLicenseState has already set the finished flag, so a later call returns at the
        // guard above.
        _licenseCheckTaskCompletionSource.SetResult(result);
        return result;
    }

    /// <summary>
    /// Open the dialog for the user to have their registration and license refreshed.
    /// </summary>
    private bool ValidateLicenseState()
    {
        // The LicenseState window might get closed when the customer signs
        // out during startup. If that happens, we want to handle the sign out
        // here, not in the sign out event that's directly on the _identityService.SignedOut event.

        _identityService.SignedOut -= IdentityServiceSignedOut;
        // This call blocks until the dialog closes. The handler is detached while it is open, so a
        // sign-out inside the dialog does not open it again recursively.
        _licenseState.ShowDialog();

        // We're finished with startup.
        _finishedStartupCheck = true;

        // Reattached before the exit check, so a sign-out after startup shows the dialog again.
        _identityService.SignedOut += IdentityServiceSignedOut;
        if (_licenseState.ShouldExit())
        {
			_errorLogger.LogVerbose(NeverTranslateClass.NeverTranslate("Exiting app"));
            _licenseState.CloseApp();
            return false;
        }

        return true;
    }

    private void IdentityServiceSignedOut(object sender, EventArgs e)
    {
        // The result is ignored here; when exit is chosen, ValidateLicenseState closes the app
        // itself.
        ValidateLicenseState();
    }
}
