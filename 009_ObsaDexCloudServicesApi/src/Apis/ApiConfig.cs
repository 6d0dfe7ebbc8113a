namespace ObsaDex.CloudServices.Api.Apis;

/// <summary>
/// Where a cloud service API sends its requests; each API adds its own path to the base address.
/// </summary>
public class ApiConfig
{
    public ApiConfig(string baseUrl)
    {
        BaseUrl = baseUrl;
    }

    public string BaseUrl { get; }
}
