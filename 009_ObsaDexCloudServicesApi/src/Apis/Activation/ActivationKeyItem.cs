namespace ObsaDex.CloudServices.Api.Apis.Activation;

/// <summary>
/// What the activation service knows about a registered key.
/// </summary>
public class ActivationKeyItem
{
    public string Product { get; set; }
    public string Version { get; set; }
    public LicenseType LicenseType { get; set; }
    public DateTime GenerationDate { get; set; }

    /// <summary>
    /// Set by the service for keys it knows to be counterfeit.
    /// </summary>
    public bool IsCounterfeitKey { get; set; }
}
