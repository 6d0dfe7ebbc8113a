/*
 * Key validation outcome codes, laid out like FirstRunResult but with Valid at 100 and Invalid at
 * 1 alongside the negative error codes.
 */
namespace ObsaDex.KeyValidation.Validation {
    public enum ValidationResult {
        ResultNotSet = 0,
        StillWorking = 50,
        Valid = 100,
        Invalid = 1,
        Error = -1,
        ProxyError = -5,
        PossibleProxyError = -6,
        InternetConnectionError = -2,
        ServerError = -3,
        TimeoutError = -4
    }
}
