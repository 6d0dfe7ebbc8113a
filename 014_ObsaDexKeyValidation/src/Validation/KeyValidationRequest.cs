namespace ObsaDex.KeyValidation.Validation
{
	/// <summary>
	/// The request IActivationApi.ValidateKey takes. No caller forms one yet, so it holds no members.
	/// </summary>
	public class KeyValidationRequest
	{
	}
}
