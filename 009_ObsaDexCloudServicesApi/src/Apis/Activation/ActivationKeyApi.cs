/*
 * Wraps the per-user key endpoints. Each method builds the user's keys URI from the configured
 * base and sends the request through the shared HttpClient extension with the token provider, so
 * every call carries authorization headers. GetKeysAsync returns the JSON list it reads, while
 * adding and deleting return only completion.
 */
using ObsaDex.CloudServices.Api.SystemExtensions;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace ObsaDex.CloudServices.Api.Apis.Activation;

/// <summary>
/// The keys registered to a user's account, under api/v1/users/{obsaDexId}/keys. Every call is
/// signed with the token provider; a failed call throws HttpOperationException.
/// </summary>
public class ActivationKeyApi
{
    private readonly IOauth2AccessTokenProvider _accessTokenProvider;
    private readonly HttpClient _httpClient;
    private readonly Uri _apiBaseUrl;

    public ActivationKeyApi(IOauth2AccessTokenProvider accessTokenProvider, ApiConfig config, HttpClient httpClient)
    {
        _accessTokenProvider = accessTokenProvider;
        _httpClient = httpClient;
        // The trailing slash keeps "users/" in the path when relative URIs are resolved against
        // it. Without the slash, the last segment would be replaced.
        _apiBaseUrl = new Uri(new Uri(config.BaseUrl), "api/v1/users/");
    }

    public async Task<List<ActivationKey>> GetKeysAsync(string obsaDexId)
    {
        using var response = await _httpClient.ExecuteRequestAsync<List<ActivationKey>>(KeysUri(obsaDexId), HttpMethod.Get,
            oauthAccessTokenProvider: _accessTokenProvider).ConfigureAwait(false);
        // Body holds the deserialized list, and the using disposes the response when the method
        // returns.
        return response.Body;
    }

    public Task AddKeyAsync(string obsaDexId, string key)
    {
        // The key is sent as a JSON object with a single key property.
        return _httpClient.ExecuteRequestAsync(KeysUri(obsaDexId), HttpMethod.Post, new { key },
            oauthAccessTokenProvider: _accessTokenProvider);
    }

    public Task DeleteKeyAsync(string obsaDexId, string key)
    {
        // Escaping the key keeps it as one segment under keys/, even when it contains a slash or a
        // question mark.
        return _httpClient.ExecuteRequestAsync(new Uri(KeysUri(obsaDexId), Uri.EscapeDataString(key)), HttpMethod.Delete,
            oauthAccessTokenProvider: _accessTokenProvider);
    }

    private Uri KeysUri(string obsaDexId)
    {
        // For example, the id "a b" resolves to api/v1/users/a%20b/keys/. The trailing slash lets
        // DeleteKeyAsync append the key as a further segment.
        return new Uri(_apiBaseUrl, Uri.EscapeDataString(obsaDexId) + "/keys/");
    }
}
