/*
 * Names detail values that can accompany an access token failure; NotSet, being first, is the
 * default zero value.
 */
namespace ObsaDex.CloudServices.Api.OAuth
{
    public enum AccessTokenErrorDetail
    {
        NotSet,
        InvalidCredentials,
        InvalidScope,
        GoogleApiFailure,
        UserAlreadyExists,
        InternalError,
        UserUsesGoogleCredentials,
        UserUsesTwitterCredentials
    }
}
