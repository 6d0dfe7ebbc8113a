/*
 * Error categories; FirstRunEventArgs maps them by name to FirstRunResult, with UnexpectedError
 * becoming Error.
 */
namespace ObsaDex.KeyValidation.Validation {
	public enum ErrorResult {
		ResultNotSet = 0,
		UnexpectedError = 1,
		InternetConnectionError = 2,
		ServerError = 3,
		TimeoutError = 4,
		ProxyError = 5,
		PossibleProxyError = 6
	}
}
