namespace ObsaDex.CloudServices.Api.Apis.Activation;

/// <summary>
/// The kind of licence a registered key grants.
/// </summary>
public enum LicenseType
{
    Evaluation,
    SingleUser,
    MultiUser,
    Academic
}
