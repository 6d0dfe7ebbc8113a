/*
 * First-run outcome codes: negative values are failures, 50 means in progress, 100 means success.
 */
namespace ObsaDex.KeyValidation.FirstRun {
	public enum FirstRunResult {
		ResultNotSet = 0,
		StillWorking = 50,
		Success = 100,
		Error = -1,
		ProxyError = -5,
		PossibleProxyError = -6,
		InternetConnectionError = -2,
		ServerError = -3,
		TimeoutError = -4
	}
}
