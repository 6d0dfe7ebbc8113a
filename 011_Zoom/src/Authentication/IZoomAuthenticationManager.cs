/*
 * Declares the sign-in contract: setup, state queries, authenticating, getting an access token
 * asynchronously, signing out and clearing credentials.
 */
using System.Threading.Tasks;
using Newtonsoft.Json.Linq;

namespace Zoom.Authentication
{
    public interface IZoomAuthenticationManager
    {
        Task InitializeAsync();
        bool IsSignedIn();
        bool IsAuthorizationInProgress();
        Task<bool> AuthenticateAndSetCredentialsAsync();
        bool PresentSignInWindow();
        void SignOut();
        Task<string> GetAccessTokenAsync();
        void ClearTSCCredentials();
        void KillAuthorizeThread();
    }
}
