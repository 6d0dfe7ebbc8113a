using ObsaDex.CloudServices.OAuthAccessTokenProvider;
using PluginCommon.Utils;

namespace Zoom.Authentication
{
    /// <summary>
    /// The plug-in's PKCE pairs, made by the cloud services' S256 generator.
    /// </summary>
    public class PkceFactory : IPkceFactory
    {
        private readonly IPkceGenerator _pkceGenerator = new PkceGenerator();

        public PkceCodes GeneratePkceCodes()
        {
            string codeVerifier = _pkceGenerator.GetCodeVerifier();
            return new PkceCodes { CodeVerifier = codeVerifier, CodeChallenge = _pkceGenerator.GetCodeChallenge(codeVerifier) };
        }
    }
}
