/*
 * Access token error categories; NotSet, being zero, is the default.
 */
namespace ObsaDex.CloudServices.OAuthAccessTokenProvider;

public enum AccessTokenError
{
    NotSet,
    InvalidRequest,
    InvalidClient,
    InvalidGrant,
}
