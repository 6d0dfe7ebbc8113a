namespace PluginCommon.Utils
{
    /// <summary>
    /// The verifier kept by the client and the challenge sent with the authorization request.
    /// </summary>
    public class PkceCodes
    {
        public string CodeVerifier { get; set; }

        public string CodeChallenge { get; set; }
    }
}
