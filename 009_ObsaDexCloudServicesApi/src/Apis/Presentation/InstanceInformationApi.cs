/*
 * Fetches the service's instance information with a single GET, passing no token provider, and
 * turns any HttpOperationException into a PresentApiException.
 */
using System.Text.Json;
using Microsoft.Rest;
using ObsaDex.Api.PresentationApi;
using ObsaDex.CloudServices.Api.SystemExtensions;

namespace ObsaDex.CloudServices.Api.Apis.Presentation;

public class InstanceInformationApi : IInstanceInformationApi
{
    private readonly HttpClient _httpClient;
    private readonly Uri _apiBaseUrl;

    public InstanceInformationApi(ApiConfig config, HttpClient httpClient)
    {
        _httpClient = httpClient;
        // No trailing slash is needed because this address is requested as is and never serves as
        // a base for further relative paths.
        _apiBaseUrl = new Uri(new Uri(config.BaseUrl), "api/v1/instanceinformation");
    }

    public async Task<InstanceInformation> GetInstanceInformationAsync()
    {
        try
        {
            using var response = await _httpClient.ExecuteRequestAsync<InstanceInformation>(
                _apiBaseUrl,
                HttpMethod.Get
            ).ConfigureAwait(false);

            return response.Body;
        }
        catch (HttpOperationException ex)
        {
            throw new PresentApiException($"request failed. status code: {ex.Response.StatusCode} content: {ex.Response.Content}", ex);
        }
    }
}
