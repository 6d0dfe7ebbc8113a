/*
 * Wraps the group endpoints of the presentation REST service: listing a group's members, adding a
 * member with a role, and attaching or detaching a media asset by its hash. Every call builds a
 * URI under the shared group base address and sends it through the ExecuteRequestAsync HttpClient
 * extension with the same OAuth token provider. Each call also passes TranslateException, so HTTP
 * failures surface as domain exceptions chosen by status code.
 */
using System.Net;
using System.Net.Http.Headers;
using ObsaDex.CloudServices.Api.Apis.Presentation.Model;
using Microsoft.Rest;
using ObsaDex.CloudServices.Api.SystemExtensions;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace ObsaDex.CloudServices.Api.Apis.Presentation;

public class GroupApi : IGroupApi
{
    private readonly IOauth2AccessTokenProvider _accessTokenProvider;
    private readonly HttpClient _httpClient;
    private readonly Uri _apiBaseUrl;

    public GroupApi(IOauth2AccessTokenProvider accessTokenProvider, ApiConfig config, HttpClient httpClient)
    {
        _accessTokenProvider = accessTokenProvider;
        _httpClient = httpClient;
        // The trailing slash matters because Uri resolution appends a relative path only after a
        // slash, so groupId g1 resolves to .../api/v1/group/g1/members; without it the segment
        // "group" would be replaced. The same rule means BaseUrl needs a trailing slash to keep
        // its own path.
        _apiBaseUrl = new Uri(new Uri(config.BaseUrl), "api/v1/group/");
    }

    public async Task<List<GroupMember>> GetGroupMembersAsync(string groupId)
    {
        var requestUri = new Uri(_apiBaseUrl, groupId + "/members");
        using var response = await _httpClient.ExecuteRequestAsync<List<GroupMember>>(requestUri, HttpMethod.Get,
            oauthAccessTokenProvider: _accessTokenProvider,
            translateException: TranslateException).
            ConfigureAwait(false);
        return response.Body;
    }

    public async Task AddMediaToGroupAsync(string hash, string groupId)
    {
        var requestUri = new Uri(_apiBaseUrl, groupId + "/videos");
        // Adding and removing media send the same body shape, naming the asset by its hash, so
        // only the HTTP verb tells the service which one is meant.
        var request = new { assetID = hash };

        await _httpClient.ExecuteRequestAsync(requestUri, HttpMethod.Post, request,
            oauthAccessTokenProvider: _accessTokenProvider,
            translateException: TranslateException)
            .ConfigureAwait(false);
    }

    public async Task RemoveMediaFromGroupAsync(string hash, string groupId)
    {
        var requestUri = new Uri(_apiBaseUrl, groupId + "/videos");
        var request = new { assetID = hash };

        // The DELETE carries the asset in a request body rather than in the path, so it targets
        // the same URI as the add.
        await _httpClient.ExecuteRequestAsync(requestUri, HttpMethod.Delete,
                request,
                oauthAccessTokenProvider: _accessTokenProvider,
                translateException: TranslateException).ConfigureAwait(false);
    }

    public async Task AddMemberToGroupAsync(string memberEmail, string role, string groupId)
    {
        var requestUri = new Uri(_apiBaseUrl, groupId + "/members");
        // The role string is passed through unchecked and sent as roleOnAsset next to the member's
        // email.
        var request = new { email = memberEmail, roleOnAsset = role};
        
        await _httpClient.ExecuteRequestAsync(requestUri, HttpMethod.Post,
                request,
                oauthAccessTokenProvider: _accessTokenProvider,
                translateException: TranslateException)
            .ConfigureAwait(false);
    }

    /// <summary>
    /// Turns the failed response's status code into a domain exception, putting the status and
    /// response content in the message and keeping the original as inner exception. 409 means the
    /// user is already a member, 401 or 403 unauthorized, 400 or 404 group not found, 422 media not
    /// found as ArgumentException, and any other status a generic PresentApiException.
    /// </summary>
    private static Exception TranslateException(HttpOperationException ex)
    {
        return ex.Response?.StatusCode switch
        {
            HttpStatusCode.Conflict => new UserAlreadyInGroupException(
                $"user is already a group member. response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex),
            HttpStatusCode.Unauthorized or HttpStatusCode.Forbidden => new UnauthorizedUserException(
                $"user is not authorized. response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex),
            HttpStatusCode.BadRequest or HttpStatusCode.NotFound => new EntityNotFoundException(
                $"group was not found. response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex),
            HttpStatusCode.UnprocessableEntity => new ArgumentException($"media was not found. response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex),
            _ => new PresentApiException($"Request failed. response status: {ex.Response.StatusCode} content: {ex.Response.Content}", ex)
        };
    }
}
