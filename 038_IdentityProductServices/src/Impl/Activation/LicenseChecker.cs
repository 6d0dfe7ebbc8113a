using System;
using System.Threading;
using System.Threading.Tasks;
using Identity.Product.Services.Model;
using Identity.Product.UI.Interfaces;
using Identity.Product.UI.Interfaces.Window;
using NeverTranslateNS;
using ObsaDex.Logging;

namespace Identity.Product.Services.Impl.Activation;

/// <summary>
/// Waits for a licence bought or renewed in the browser: asks the licence engine, through the
/// unlocker, to activate with the signed-in account, again every few seconds until it succeeds,
/// the wait runs out or it is cancelled. Whether there is a licence is the engine's answer alone.
/// </summary>
internal sealed class LicenseChecker
{
	internal static TimeSpan Interval = TimeSpan.FromSeconds(5);
	internal static int Attempts = 24;

	private readonly IAccountControllerImpl _controller;
	private readonly IUnlocker _unlocker;
	private readonly UserProfile _profile;
	private readonly WindowAccess<IIdentity> _identityWindow;
	private CancellationTokenSource _cancellation;

	public LicenseChecker(IAccountControllerImpl controller, IUnlocker unlocker, UserProfile profile, WindowAccess<IIdentity> identityWindow)
	{
		_controller = controller;
		_unlocker = unlocker;
		_profile = profile;
		_identityWindow = identityWindow;
	}

	/// <summary>
	/// Starts the wait; with doPreliminaryCheck the licence is asked for once at once, and the
	/// wait starts only if that finds none.
	/// </summary>
	public void CheckForLicense(bool doPreliminaryCheck)
	{
		Cancel();
		if (doPreliminaryCheck && TryActivate())
		{
			return;
		}

		var cancellation = _cancellation = new CancellationTokenSource();
		_ = WaitAsync();

		// Not run on the pool: each wait resumes on the thread the check was started from (the
		// identity window's dispatcher), where the window is closed or the retry view shown.
		async Task WaitAsync()
		{
			for (var attempt = 0; attempt < Attempts; attempt++)
			{
				await Task.Delay(Interval, cancellation.Token);
				if (await CheckLicenseAsync(cancellation.Token))
				{
					return;
				}
			}

			_controller.HandleCheckForLicenseFailed();
		}
	}

	/// <summary>
	/// One check; a licence found closes the identity window. A null token means no cancellation.
	/// </summary>
	public Task<bool> CheckLicenseAsync(CancellationToken? cancellationToken)
	{
		if (cancellationToken?.IsCancellationRequested == true)
		{
			return Task.FromResult(false);
		}

		if (!TryActivate())
		{
			return Task.FromResult(false);
		}

		_identityWindow.Shutdown(Outcome.Logout);
		return Task.FromResult(true);
	}

	public void Cancel()
	{
		_cancellation?.Cancel();
		_cancellation = null;
	}

	private bool TryActivate()
	{
		if (_unlocker == null || !_profile.IsSignedIn)
		{
			return false;
		}

		var activated = _controller.Activate();
		if (activated)
		{
			_profile.IsRegistered = true;
		}
		Log.Info(NeverTranslateClass.NeverTranslate($"License check: {(activated ? "licensed" : "no license")}"));
		return activated;
	}
}
