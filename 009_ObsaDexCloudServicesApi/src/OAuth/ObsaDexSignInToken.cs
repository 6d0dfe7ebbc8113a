namespace ObsaDex.CloudServices.Api.OAuth
{
    /// <summary>
    /// A single-use sign-in token issued by ISignInTokenApi.
    /// </summary>
    public class ObsaDexSignInToken
    {
    }
}
