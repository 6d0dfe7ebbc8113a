namespace ObsaDex.CloudServices.Api.Apis.Activation;

/// <summary>
/// A key registered to a user's account, with the service's details about it.
/// </summary>
public class ActivationKey
{
    public string Key { get; set; }
    public ActivationKeyItem KeyItem { get; set; }
}
