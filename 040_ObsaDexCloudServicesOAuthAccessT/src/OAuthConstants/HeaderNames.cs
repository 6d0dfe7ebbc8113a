/*
 * Header names, plus the Bearer scheme word, used when building authorization headers.
 */
namespace ObsaDex.CloudServices.OAuthAccessTokenProvider.OAuthConstants;

public static class HeaderNames
{
    public const string OnBehalfOf = "On-Behalf-Of";
    public const string Authorization = "Authorization";
    public const string Bearer = "Bearer";
}
