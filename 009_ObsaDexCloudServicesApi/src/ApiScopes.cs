namespace ObsaDex.CloudServices.Api;

/// <summary>
/// OAuth scopes that the cloud service APIs ask a token for.
/// </summary>
public static class ApiScopes
{
    public const string AssetsModify = "tsc.assets.modify";
}
