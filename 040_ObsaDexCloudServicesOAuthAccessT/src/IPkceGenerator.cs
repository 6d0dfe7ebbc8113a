namespace ObsaDex.CloudServices.OAuthAccessTokenProvider;

/// <summary>
/// Makes the PKCE pair of a sign-in: the verifier kept by the client for the code exchange, and
/// the challenge sent with the authorization request.
/// </summary>
public interface IPkceGenerator
{
    /// <summary>
    /// The verifier made by the last GetCodeVerifier call; the code exchange sends it.
    /// </summary>
    string CurrentCodeVerifier { get; }

    string GetCodeVerifier();

    string GetCodeChallenge(string codeVerifier);
}
