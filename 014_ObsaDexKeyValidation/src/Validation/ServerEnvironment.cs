/*
 * The four server environments an IUrlProvider can be set to.
 */
namespace ObsaDex.KeyValidation.Validation {
	public enum ServerEnvironment {
		Local = -1,
		Dev = 0,
		Stage = 1,
		Live = 2
	}
}
