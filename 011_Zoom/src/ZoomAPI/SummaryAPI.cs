/*
 * Reads the signed-in user's display name and profile picture URL. It gets an access token and
 * wraps its characters in a SecureCredential, then hands the plain character array to
 * ClearDecryptedCredential. It then authenticates the shared request helper with the credential
 * and sends a GET to the user summary URL. An empty or null response gives two empty strings.
 */
using System;
using System.Threading.Tasks;
using Newtonsoft.Json;
using PluginCommon.Utils;
using Zoom.Authentication;
using Zoom.DataTypes;
using Routines.Utils;

namespace Zoom.ZoomAPI
{
    public class SummaryAPI
    {
        private readonly IRequestHelper _requestHelper;
        private readonly IZoomAuthenticationManager _zoomAuthenticationManager;

        public SummaryAPI(IRequestHelper requestHelper, IZoomAuthenticationManager zoomAuthenticationManager)
        {
            _requestHelper = requestHelper ?? throw new ArgumentNullException("requestHelper");
            _zoomAuthenticationManager = zoomAuthenticationManager ?? throw new ArgumentNullException("zoomAuthenticationManager");
        }

        public async Task<(string userName, string profilePicURL)> GetUserInformationAsync()
        {
            (string userName, string profilePicURL) result = (string.Empty, string.Empty);

            char[] accessTokenChars = (await _zoomAuthenticationManager?.GetAccessTokenAsync())?.ToCharArray();
            SecureCredential accessToken = new SecureCredential(accessTokenChars);
            SecureCredential.ClearDecryptedCredential(accessTokenChars);

            _requestHelper.AuthenticateRequests(accessToken);
            var response = await _requestHelper.SendGetRequestAsync(Endpoints.UserSummaryUrl);
            
            if(string.IsNullOrEmpty(response))
                return result;
            
            // Only DisplayName and ProfilePicURL are read from the response.
            var responseContent = JsonConvert.DeserializeObject<SummaryResponse>(response);

            result.userName = responseContent.DisplayName;
            result.profilePicURL = responseContent.ProfilePicURL;

            return result;
        }
    }
}
