/*
 * Both public overloads go through SendAsync. It builds the request, serializes any content to
 * JSON, adds the provider's headers and sends the request. On a non-success status it reads the
 * body into an HttpOperationException and disposes the request and response. After a success, the
 * typed overload reads the body as T and returns the request and response inside the operation
 * response, while the untyped overload disposes both at once.
 */
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.Rest;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace ObsaDex.CloudServices.Api.SystemExtensions;

/// <summary>
/// Sends a cloud service request with a JSON body and the token provider's authorization headers.
/// A failed request throws HttpOperationException, or what translateException makes of it.
/// </summary>
public static class HttpClientExtensions
{
    /// <summary>
    /// Web defaults give camelCase property names and case-insensitive reading. The enum converter
    /// writes and reads enum members by name instead of by number.
    /// </summary>
    private static readonly JsonSerializerOptions _jsonOptions = new JsonSerializerOptions(JsonSerializerDefaults.Web)
    {
        Converters = { new JsonStringEnumConverter() }
    };

    /// <summary>
    /// The caller disposes the returned response; its Body holds the JSON answer read as T.
    /// </summary>
    public static async Task<HttpOperationResponse<T>> ExecuteRequestAsync<T>(this HttpClient httpClient,
        Uri requestUri,
        HttpMethod method,
        object content = null,
        IOauth2AccessTokenProvider oauthAccessTokenProvider = null,
        Func<HttpOperationException, Exception> translateException = null)
    {
        var (request, response) = await SendAsync(httpClient, requestUri, method, content, oauthAccessTokenProvider, translateException).ConfigureAwait(false);
        var operationResponse = new HttpOperationResponse<T> { Request = request, Response = response };
        try
        {
            // If reading or deserializing throws, the operation response is disposed, with its
            // request and response, before the exception goes on.
            using var stream = await response.Content.ReadAsStreamAsync().ConfigureAwait(false);
            operationResponse.Body = await JsonSerializer.DeserializeAsync<T>(stream, _jsonOptions).ConfigureAwait(false);
            return operationResponse;
        }
        catch
        {
            operationResponse.Dispose();
            throw;
        }
    }

    public static async Task ExecuteRequestAsync(this HttpClient httpClient,
        Uri requestUri,
        HttpMethod method,
        object content = null,
        IOauth2AccessTokenProvider oauthAccessTokenProvider = null,
        Func<HttpOperationException, Exception> translateException = null)
    {
        var (request, response) = await SendAsync(httpClient, requestUri, method, content, oauthAccessTokenProvider, translateException).ConfigureAwait(false);
        // No body is read, and disposing here frees the request and response as soon as the status
        // is known.
        request.Dispose();
        response.Dispose();
    }

    private static async Task<(HttpRequestMessage Request, HttpResponseMessage Response)> SendAsync(HttpClient httpClient,
        Uri requestUri,
        HttpMethod method,
        object content,
        IOauth2AccessTokenProvider oauthAccessTokenProvider,
        Func<HttpOperationException, Exception> translateException)
    {
        var request = new HttpRequestMessage(method, requestUri);
        // Kept as a string so that a failure exception can show what was sent.
        string requestContent = null;
        if (content != null)
        {
            requestContent = JsonSerializer.Serialize(content, _jsonOptions);
            request.Content = new StringContent(requestContent, Encoding.UTF8, "application/json");
        }
        if (oauthAccessTokenProvider != null)
        {
            var headers = await oauthAccessTokenProvider.GetAuthorizationHeadersAsync().ConfigureAwait(false);
            foreach (var header in headers)
            {
                // TryAddWithoutValidation passes values that the typed header parsers would
                // reject. A header it cannot add is skipped without an error.
                request.Headers.TryAddWithoutValidation(header.Key, header.Value);
            }
        }

        HttpResponseMessage response;
        try
        {
            response = await httpClient.SendAsync(request).ConfigureAwait(false);
        }
        catch
        {
            request.Dispose();
            throw;
        }
        if (response.IsSuccessStatusCode)
        {
            return (request, response);
        }

        // The body is read before the response is disposed, because the wrapper keeps this text
        // for the exception.
        var responseContent = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
        var exception = new HttpOperationException($"{method} {requestUri} failed with status code {(int)response.StatusCode} ({response.StatusCode}).")
        {
            Request = new HttpRequestMessageWrapper(request, requestContent),
            Response = new HttpResponseMessageWrapper(response, responseContent)
        };
        request.Dispose();
        response.Dispose();
        // If translateException is null or returns null, the HttpOperationException itself is
        // thrown.
        throw translateException?.Invoke(exception) ?? exception;
    }
}
