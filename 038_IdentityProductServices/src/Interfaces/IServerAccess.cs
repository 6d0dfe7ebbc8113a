using System;
using System.Threading.Tasks;
using Identity.Product.Services.Model;

namespace Identity.Product.Services.Interfaces
{
    /// <summary>
    /// The account servers as the account engine uses them: the sign-in server's token endpoint and
    /// the profile service.
    /// </summary>
    public interface IServerAccess
    {
        bool Available();

        /// <summary>
        /// Exchanges the authorization code of a browser sign-in, with its PKCE verifier.
        /// </summary>
        Task<Token> RetrieveAccessTokenAsync(string authorizationCode, Uri redirectUri, string codeVerifier);

        /// <summary>
        /// Refreshes the profile's access token when it has expired or is about to.
        /// </summary>
        void GetAccessToken(UserProfile profile);

        Task<User> GetUserDataAsync(UserProfile profile);

        Task<Survey> GetSurveyAsync(ProductData product, UserProfile profile);

        Task<bool> SendSurveyAsync(ProductData product, UserProfile profile);

        Task<bool> SendEmailAsync(ProductData product, UserProfile profile);

        /// <summary>
        /// A token handed in through the named user environment variable, for sign-in where the
        /// browser redirect cannot be used.
        /// </summary>
        Token GetDebugEnvironmentToken(string environmentVariable);
    }
}
