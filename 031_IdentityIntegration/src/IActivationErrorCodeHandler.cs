/*
 * Contract for reacting to an activation error code shown over a parent window, plus an event for
 * the offline certificate path.
 */
using System;
using System.Windows;
using InteropDependencies.Registration;

namespace IdentityIntegration
{
	public interface IActivationErrorCodeHandler
	{
		void HandleActivationErrorCode(ActivationErrorCode errorCode, bool isAccountActivation, Window parentWindow);
		event EventHandler ActivateOfflineWithCertificateCalled;
	}
}
