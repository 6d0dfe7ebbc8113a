/*
 * Holds the name of the environment variable for the account access token.
 */
namespace Identity.Product.Services.Impl
{
    internal class TokenConstants
    {
        public static string Auth0AccessTokenEnvVariable = "Auth0AccountAccessToken";
    }
}
