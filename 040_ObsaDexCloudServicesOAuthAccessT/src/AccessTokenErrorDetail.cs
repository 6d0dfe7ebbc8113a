/*
 * Finer reasons behind an access token error; NotSet, being zero, is the default.
 */
namespace ObsaDex.CloudServices.OAuthAccessTokenProvider;

public enum AccessTokenErrorDetail
{
    NotSet,
    InvalidCredentials,
    InvalidScope,
    GoogleApiFailure,
    UserAlreadyExists,
    InternalError,
    UserUsesGoogleCredentials,
    UserUsesTwitterCredentials,
}
