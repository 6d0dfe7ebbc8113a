/*
 * Delegate type for a parameterless callback that answers yes or no.
 */
namespace IdentityIntegration
{
	public delegate bool AllowMyAccountLicenseKeyActionsFunction();
}
