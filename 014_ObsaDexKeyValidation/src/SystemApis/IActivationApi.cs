/*
 * Contract for checking a key validation request and returning its ValidationResult.
 */
namespace ObsaDex.KeyValidation.SystemApis
{
	public interface IActivationApi
	{
		Validation.ValidationResult ValidateKey(Validation.KeyValidationRequest validationRequest);
	}
}
