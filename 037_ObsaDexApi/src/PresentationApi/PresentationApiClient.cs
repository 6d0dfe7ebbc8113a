/*
 * Wraps four HTTP endpoints of a project's source library as typed async calls that either return
 * a deserialized response or throw PresentationApiClientException. Each method takes the same
 * path: check the required ids, get a request from CreateHttpRequestMessageAsync, add the
 * On-Behalf-Of and optional SIGNALR-CONNECTION-ID headers, set method, body and Accept, build the
 * URL from _baseUrl plus escaped path segments, send through the shared _httpClient, then map the
 * numeric status to a result or an exception. The create and convert calls succeed only on 201 and
 * the list call only on 200. Some error codes have their body parsed as ProblemDetails and carried
 * in the generic exception; the rest carry only raw text, status and the merged headers.
 */
namespace ObsaDex.Api.PresentationApi
{
    using System = global::System;

    public partial class PresentationApiClient : global::ObsaDex.Api.PresentationApi.PresentationApiBase, global::ObsaDex.Api.PresentationApi.IPresentationApiClient
    {
        /// <summary>
        /// Create a Source.<br/>
        /// 
        /// </summary>
        /// <param name="projectId">The id of your project.</param>
        /// <returns>All went well. The source is created.</returns>
        /// <exception cref="PresentationApiClientException">A server side error occurred.</exception>
        public virtual async global::System.Threading.Tasks.Task<global::ObsaDex.Api.PresentationApi.SourceResponse> CreateSourceAsync(string projectId, string on_Behalf_Of, string sIGNALR_CONNECTION_ID = null, global::ObsaDex.Api.PresentationApi.CreateSourceRequest body = default, global::System.Threading.CancellationToken cancellationToken = default)
        {
            // projectId is checked before any request is built, so a null id fails without calling
            // the request factory or the client.
            if (projectId == null)
                throw new global::System.ArgumentNullException("projectId");

            // The shared client field serves the whole call; disposeClient_ is never set to true
            // in this method, so the outer finally leaves the client open for later calls.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                // The request comes from the base-class factory and is disposed, together with any
                // content attached to it, when this using block exits, whether by return or by
                // exception. The same cancellationToken is passed to the factory, to SendAsync and
                // to every body read, so cancellation can end any of these awaits.
                using (global::System.Net.Http.HttpRequestMessage request_ = await CreateHttpRequestMessageAsync(cancellationToken).ConfigureAwait(false))
                {
                        // On-Behalf-Of is required, but it is checked only after the request
                        // exists, so a null value throws ArgumentNullException from inside the
                        // using block and the new request is disposed unsent.
                        // TryAddWithoutValidation stores the value without parsing it as a typed
                        // header.
                        if (on_Behalf_Of == null)
                            throw new global::System.ArgumentNullException("on_Behalf_Of");
                        else
                            request_.Headers.TryAddWithoutValidation("On-Behalf-Of", ConvertToString(on_Behalf_Of, global::System.Globalization.CultureInfo.InvariantCulture));

                    // The connection header is optional and is left off entirely when the argument
                    // is null.
                    if (sIGNALR_CONNECTION_ID != null)
                        request_.Headers.TryAddWithoutValidation("SIGNALR-CONNECTION-ID", ConvertToString(sIGNALR_CONNECTION_ID, global::System.Globalization.CultureInfo.InvariantCulture));

                    // The body is serialized with the class's JsonSerializerSettings; if body is
                    // left at its default null, Newtonsoft writes the JSON literal null, so the
                    // server receives the text null rather than an empty body.
                    var content_ = new global::System.Net.Http.StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(body, JsonSerializerSettings));
                    // StringContent starts with a text/plain content type; it is replaced here, so
                    // application/json-patch+json is what the server sees.
                    content_.Headers.ContentType = global::System.Net.Http.Headers.MediaTypeHeaderValue.Parse("application/json-patch+json");
                    request_.Content = content_;
                    // The method is set explicitly on the factory-made request; a new
                    // HttpRequestMessage defaults to GET, so without this line the call would not
                    // be a POST.
                    request_.Method = new global::System.Net.Http.HttpMethod("POST");
                    // Accept asks for JSON responses, for both the success body and error bodies.
                    request_.Headers.Accept.Add(global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

                    // The URL is _baseUrl followed directly by the relative path, with no slash
                    // added between them, so _baseUrl must end in a slash; for such a base and
                    // projectId p1 the result is the base plus api/v2/library/projects/p1/sources.
                    var urlBuilder_ = new global::System.Text.StringBuilder();
                    if (!string.IsNullOrEmpty(_baseUrl)) urlBuilder_.Append(_baseUrl);
                    urlBuilder_.Append("api/v2/library/projects/");
                    // EscapeDataString percent-encodes the id, so an id such as a/b becomes a%2Fb
                    // and stays one path segment instead of adding a level to the path.
                    urlBuilder_.Append(global::System.Uri.EscapeDataString(ConvertToString(projectId, global::System.Globalization.CultureInfo.InvariantCulture)));
                    urlBuilder_.Append("/sources");

                    var url_ = urlBuilder_.ToString();
                    // RelativeOrAbsolute accepts the relative string produced when _baseUrl is
                    // empty; HttpClient then resolves it against its BaseAddress.
                    request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);

                    // ResponseHeadersRead makes SendAsync return as soon as the headers arrive and
                    // leaves the body on the connection, so the response must stay undisposed
                    // until the body reads below finish.
                    var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    // This flag is never cleared in this method, so the finally block disposes the
                    // response on every path, including after a successful return.
                    var disposeResponse_ = true;
                    try
                    {
                        // Response and content headers are merged into one dictionary passed to
                        // the reader and to every exception; content headers are copied second, so
                        // on a duplicate key their values replace the response-level ones.
                        var headers_ = new global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.IEnumerable<string>>();
                        foreach (var item_ in response_.Headers)
                            headers_[item_.Key] = item_.Value;
                        // Content or its header collection may be null, so content headers are
                        // copied only when both exist.
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        // The status is compared as a plain integer; any code not listed below
                        // falls to the final else branch.
                        var status_ = (int)response_.StatusCode;
                        // 201 is the only success code here; a 200 from this endpoint still ends
                        // in the unexpected-status exception.
                        if (status_ == 201)
                        {
                            // The success body is read as SourceResponse; a body that yields a
                            // null Object is turned into an exception rather than returned to the
                            // caller as null.
                            var objectResponse_ = await ReadObjectResponseAsync<global::ObsaDex.Api.PresentationApi.SourceResponse>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new PresentationApiClientException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                            }
                            // Returning inside the try still runs the finally block, so the
                            // response is disposed after the object has been read.
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 401)
                        {
                            // 401 keeps the body as raw text only; with no content the text is an
                            // empty string, not null.
                            var responseText_ = (response_.Content == null) ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                            throw new PresentationApiClientException("Unauthorized", status_, responseText_, headers_, null);
                        }
                        else
                        if (status_ == 403)
                        {
                            // 403 is handled like 401: raw text only, empty string when there is
                            // no content.
                            var responseText_ = (response_.Content == null) ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                            throw new PresentationApiClientException("Forbidden", status_, responseText_, headers_, null);
                        }
                        else
                        if (status_ == 404)
                        {
                            // 404 carries ProblemDetails; the generic exception holds both the
                            // parsed object and the raw text, so a caller catching
                            // PresentationApiClientException<ProblemDetails> can read the server's
                            // detail.
                            var objectResponse_ = await ReadObjectResponseAsync<global::ObsaDex.Api.PresentationApi.ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            // When the error body reads as a null object, the non-generic
                            // exception is thrown instead, so a handler that catches only the
                            // generic type does not see this case.
                            if (objectResponse_.Object == null)
                            {
                                throw new PresentationApiClientException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                            }
                            throw new PresentationApiClientException<global::ObsaDex.Api.PresentationApi.ProblemDetails>("Not Found", status_, objectResponse_.Text, headers_, objectResponse_.Object, null);
                        }
                        else
                        if (status_ == 409)
                        {
                            // 409 follows the same ProblemDetails pattern as 404, differing only
                            // in the message text.
                            var objectResponse_ = await ReadObjectResponseAsync<global::ObsaDex.Api.PresentationApi.ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new PresentationApiClientException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                            }
                            throw new PresentationApiClientException<global::ObsaDex.Api.PresentationApi.ProblemDetails>("Conflict", status_, objectResponse_.Text, headers_, objectResponse_.Object, null);
                        }
                        else
                        if (status_ == 415)
                        {
                            // 415 is parsed as ProblemDetails the same way; it is a status the
                            // server returns for this body's media type.
                            var objectResponse_ = await ReadObjectResponseAsync<global::ObsaDex.Api.PresentationApi.ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new PresentationApiClientException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                            }
                            throw new PresentationApiClientException<global::ObsaDex.Api.PresentationApi.ProblemDetails>("Unsupported Media Type", status_, objectResponse_.Text, headers_, objectResponse_.Object, null);
                        }
                        else
                        if (status_ == 422)
                        {
                            // 422 is the last ProblemDetails branch and uses the same null check
                            // before the generic throw.
                            var objectResponse_ = await ReadObjectResponseAsync<global::ObsaDex.Api.PresentationApi.ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new PresentationApiClientException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                            }
                            throw new PresentationApiClientException<global::ObsaDex.Api.PresentationApi.ProblemDetails>("Unprocessable Content", status_, objectResponse_.Text, headers_, objectResponse_.Object, null);
                        }
                        else
                        {
                            // For any other code the text is null when there is no content, unlike
                            // the empty string used for 401 and 403; the message includes the
                            // number, so a 500 gives The HTTP status code of the response was not
                            // expected (500).
                            var responseText_ = (response_.Content == null) ? null : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                            throw new PresentationApiClientException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null);
                        }
                    }
                    finally
                    {
                        // This runs on every exit from the try, including each throw above, so no
                        // branch leaves the response open.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // disposeClient_ is false on every path of this method, so this branch never
                // disposes the shared client.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <summary>
        /// Get Sources.<br/>
        /// 
        /// </summary>
        /// <param name="projectId">The id of your project.</param>
        /// <returns>Returns the full list of sources for the project. Retuns an empty array if no sources are found.</returns>
        /// <exception cref="PresentationApiClientException">A server side error occurred.</exception>
        public virtual async global::System.Threading.Tasks.Task<global::ObsaDex.Api.PresentationApi.SourcesResponse> GetSourcesAsync(string projectId, string on_Behalf_Of, string sIGNALR_CONNECTION_ID = null, global::System.Threading.CancellationToken cancellationToken = default)
        {
            // As in the create call, projectId is checked before the request exists and
            // On-Behalf-Of only after it is created.
            if (projectId == null)
                throw new global::System.ArgumentNullException("projectId");

            // Same client handling as the create call: the shared client is used and never
            // disposed here.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                // The factory-made request is disposed when this block exits; this GET attaches no
                // content to it.
                using (global::System.Net.Http.HttpRequestMessage request_ = await CreateHttpRequestMessageAsync(cancellationToken).ConfigureAwait(false))
                {
                        // A null On-Behalf-Of throws here and the request is disposed unsent.
                        if (on_Behalf_Of == null)
                            throw new global::System.ArgumentNullException("on_Behalf_Of");
                        else
                            request_.Headers.TryAddWithoutValidation("On-Behalf-Of", ConvertToString(on_Behalf_Of, global::System.Globalization.CultureInfo.InvariantCulture));

                    // The optional connection header is added only when a value is given.
                    if (sIGNALR_CONNECTION_ID != null)
                        request_.Headers.TryAddWithoutValidation("SIGNALR-CONNECTION-ID", ConvertToString(sIGNALR_CONNECTION_ID, global::System.Globalization.CultureInfo.InvariantCulture));

                    // GET sends no body, so no content or content type is set before the method.
                    request_.Method = new global::System.Net.Http.HttpMethod("GET");
                    request_.Headers.Accept.Add(global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

                    // This is the same collection path as CreateSourceAsync; the HTTP method alone
                    // separates listing from creating.
                    var urlBuilder_ = new global::System.Text.StringBuilder();
                    if (!string.IsNullOrEmpty(_baseUrl)) urlBuilder_.Append(_baseUrl);
                    urlBuilder_.Append("api/v2/library/projects/");
                    // The project id is escaped, so reserved characters cannot change the path.
                    urlBuilder_.Append(global::System.Uri.EscapeDataString(ConvertToString(projectId, global::System.Globalization.CultureInfo.InvariantCulture)));
                    urlBuilder_.Append("/sources");

                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);

                    // Headers-only completion again, so the body is read later and the response is
                    // disposed only in the finally block.
                    var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // The headers are merged the same way as in the create call, with content
                        // headers winning on a duplicate key.
                        var headers_ = new global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.IEnumerable<string>>();
                        foreach (var item_ in response_.Headers)
                            headers_[item_.Key] = item_.Value;
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        var status_ = (int)response_.StatusCode;
                        // 200 is the only success code for the list; 201 or any other code is
                        // treated as unexpected.
                        if (status_ == 200)
                        {
                            // The body is read as SourcesResponse; a body that reads as null
                            // throws instead of being returned.
                            var objectResponse_ = await ReadObjectResponseAsync<global::ObsaDex.Api.PresentationApi.SourcesResponse>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new PresentationApiClientException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 401)
                        {
                            // 401 and 403 carry raw text only, empty when there is no content.
                            var responseText_ = (response_.Content == null) ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                            throw new PresentationApiClientException("Unauthorized", status_, responseText_, headers_, null);
                        }
                        else
                        if (status_ == 403)
                        {
                            var responseText_ = (response_.Content == null) ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                            throw new PresentationApiClientException("Forbidden", status_, responseText_, headers_, null);
                        }
                        else
                        if (status_ == 404)
                        {
                            // Only 404 is parsed as ProblemDetails for this call.
                            var objectResponse_ = await ReadObjectResponseAsync<global::ObsaDex.Api.PresentationApi.ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new PresentationApiClientException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                            }
                            throw new PresentationApiClientException<global::ObsaDex.Api.PresentationApi.ProblemDetails>("Not Found", status_, objectResponse_.Text, headers_, objectResponse_.Object, null);
                        }
                        else
                        {
                            // This endpoint has no 409, 415 or 422 branch; those codes reach this
                            // unexpected-status exception with raw text only.
                            var responseText_ = (response_.Content == null) ? null : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                            throw new PresentationApiClientException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null);
                        }
                    }
                    finally
                    {
                        // The response is disposed on every exit, including the successful return
                        // of the parsed list.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // The shared client is left open, as in the other calls.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <summary>
        /// Create a Source from Recording.<br/>
        /// 
        /// </summary>
        /// <remarks>
        /// Recording must be fully uploaded to work.
        /// </remarks>
        /// <param name="projectId">The id of your project.</param>
        /// <param name="recordingId">The id of your recording.</param>
        /// <param name="lumaId">Send lumaId to associate the new source with a particular Luma Workflow.</param>
        /// <returns>All went well. The source is created.</returns>
        /// <exception cref="PresentationApiClientException">A server side error occurred.</exception>
        public virtual async global::System.Threading.Tasks.Task<global::ObsaDex.Api.PresentationApi.SourceResponse> CreateSourceFromRecordingAsync(string projectId, string recordingId, string on_Behalf_Of, global::System.Guid? lumaId = default, string sIGNALR_CONNECTION_ID = null, global::System.Threading.CancellationToken cancellationToken = default)
        {
            // Both path ids are required and checked before the request is created; On-Behalf-Of
            // is checked later, inside the using block.
            if (projectId == null)
                throw new global::System.ArgumentNullException("projectId");

            if (recordingId == null)
                throw new global::System.ArgumentNullException("recordingId");

            // The shared client is used for the whole call and never disposed here.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                // The request and its empty content are disposed when this block exits.
                using (global::System.Net.Http.HttpRequestMessage request_ = await CreateHttpRequestMessageAsync(cancellationToken).ConfigureAwait(false))
                {
                        // A null On-Behalf-Of throws inside the block, after the request exists
                        // but before anything is sent.
                        if (on_Behalf_Of == null)
                            throw new global::System.ArgumentNullException("on_Behalf_Of");
                        else
                            request_.Headers.TryAddWithoutValidation("On-Behalf-Of", ConvertToString(on_Behalf_Of, global::System.Globalization.CultureInfo.InvariantCulture));

                    // The connection header is omitted when null.
                    if (sIGNALR_CONNECTION_ID != null)
                        request_.Headers.TryAddWithoutValidation("SIGNALR-CONNECTION-ID", ConvertToString(sIGNALR_CONNECTION_ID, global::System.Globalization.CultureInfo.InvariantCulture));

                    // The POST body is an empty UTF-8 string labelled application/json; every
                    // input travels in the path or the query string.
                    request_.Content = new global::System.Net.Http.StringContent(string.Empty, global::System.Text.Encoding.UTF8, "application/json");
                    request_.Method = new global::System.Net.Http.HttpMethod("POST");
                    request_.Headers.Accept.Add(global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

                    var urlBuilder_ = new global::System.Text.StringBuilder();
                    if (!string.IsNullOrEmpty(_baseUrl)) urlBuilder_.Append(_baseUrl);
                    // The path nests the recording id under from-import and ends in the singular
                    // /source.
                    urlBuilder_.Append("api/v2/library/projects/");
                    urlBuilder_.Append(global::System.Uri.EscapeDataString(ConvertToString(projectId, global::System.Globalization.CultureInfo.InvariantCulture)));
                    urlBuilder_.Append("/from-import/");
                    // The recording id is escaped so it stays one path segment.
                    urlBuilder_.Append(global::System.Uri.EscapeDataString(ConvertToString(recordingId, global::System.Globalization.CultureInfo.InvariantCulture)));
                    urlBuilder_.Append("/source");
                    // A question mark is always appended and the last character is trimmed below,
                    // which yields a valid URL whether or not any query parameter was added.
                    urlBuilder_.Append('?');
                    // Guid? with no value compares equal to null, so the query parameter is
                    // written only when a lumaId is supplied.
                    if (lumaId != null)
                    {
                        // The parameter is written as lumaId=value& with the Guid formatted
                        // through ConvertToString under the invariant culture and then escaped.
                        urlBuilder_.Append(global::System.Uri.EscapeDataString("lumaId")).Append('=').Append(global::System.Uri.EscapeDataString(ConvertToString(lumaId, global::System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                    }
                    // Dropping the last character removes either the lone question mark or the
                    // trailing ampersand: with lumaId null, ...source? becomes ...source; with a
                    // value X, ...source?lumaId=X& becomes ...source?lumaId=X.
                    urlBuilder_.Length--;

                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);

                    // Headers-only completion, so the body stays unread until a branch below reads
                    // it.
                    var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // Headers are merged with content headers copied last, so they win on a
                        // duplicate key.
                        var headers_ = new global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.IEnumerable<string>>();
                        foreach (var item_ in response_.Headers)
                            headers_[item_.Key] = item_.Value;
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        var status_ = (int)response_.StatusCode;
                        // 201 is the only success code; the parsed SourceResponse is returned only
                        // when it is not null.
                        if (status_ == 201)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<global::ObsaDex.Api.PresentationApi.SourceResponse>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new PresentationApiClientException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 401)
                        {
                            // 401 and 403 keep raw text only, with an empty string when there is
                            // no content.
                            var responseText_ = (response_.Content == null) ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                            throw new PresentationApiClientException("Unauthorized", status_, responseText_, headers_, null);
                        }
                        else
                        if (status_ == 403)
                        {
                            var responseText_ = (response_.Content == null) ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                            throw new PresentationApiClientException("Forbidden", status_, responseText_, headers_, null);
                        }
                        else
                        if (status_ == 404)
                        {
                            // 404, 409, 415 and 422 parse ProblemDetails; a body that reads as
                            // null falls back to the non-generic exception.
                            var objectResponse_ = await ReadObjectResponseAsync<global::ObsaDex.Api.PresentationApi.ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new PresentationApiClientException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                            }
                            throw new PresentationApiClientException<global::ObsaDex.Api.PresentationApi.ProblemDetails>("Not Found", status_, objectResponse_.Text, headers_, objectResponse_.Object, null);
                        }
                        else
                        if (status_ == 409)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<global::ObsaDex.Api.PresentationApi.ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new PresentationApiClientException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                            }
                            throw new PresentationApiClientException<global::ObsaDex.Api.PresentationApi.ProblemDetails>("Conflict", status_, objectResponse_.Text, headers_, objectResponse_.Object, null);
                        }
                        else
                        if (status_ == 415)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<global::ObsaDex.Api.PresentationApi.ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new PresentationApiClientException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                            }
                            throw new PresentationApiClientException<global::ObsaDex.Api.PresentationApi.ProblemDetails>("Unsupported Media Type", status_, objectResponse_.Text, headers_, objectResponse_.Object, null);
                        }
                        else
                        if (status_ == 422)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<global::ObsaDex.Api.PresentationApi.ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new PresentationApiClientException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                            }
                            throw new PresentationApiClientException<global::ObsaDex.Api.PresentationApi.ProblemDetails>("Unprocessable Content", status_, objectResponse_.Text, headers_, objectResponse_.Object, null);
                        }
                        else
                        {
                            // Unlisted codes carry null text when there is no content and put the
                            // number in the message.
                            var responseText_ = (response_.Content == null) ? null : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                            throw new PresentationApiClientException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null);
                        }
                    }
                    finally
                    {
                        // Disposal covers every exit from the try, including the return.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // The shared client is not disposed.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <summary>
        /// Convert To Source from Source Import.<br/>
        /// 
        /// </summary>
        /// <param name="projectId">The id of your project.</param>
        /// <param name="sourceImportId">The id of your source import.</param>
        /// <param name="lumaId">Send lumaId to associate the new source with a particular Luma Workflow.</param>
        /// <returns>All went well. The source is created.</returns>
        /// <exception cref="PresentationApiClientException">A server side error occurred.</exception>
        public virtual async global::System.Threading.Tasks.Task<global::ObsaDex.Api.PresentationApi.SourceResponse> ConvertSourceImportToSourceAsync(string projectId, global::System.Guid sourceImportId, string on_Behalf_Of, global::System.Guid? lumaId = default, string sIGNALR_CONNECTION_ID = null, global::System.Threading.CancellationToken cancellationToken = default)
        {
            // sourceImportId is a Guid value type and cannot be null, so only projectId needs a
            // check here.
            if (projectId == null)
                throw new global::System.ArgumentNullException("projectId");

            // The shared client is used and left open, as in the other calls.
            var client_ = _httpClient;
            var disposeClient_ = false;
            try
            {
                // The request is disposed when this block exits, on success or on any throw below.
                using (global::System.Net.Http.HttpRequestMessage request_ = await CreateHttpRequestMessageAsync(cancellationToken).ConfigureAwait(false))
                {
                        // A null On-Behalf-Of throws here, after the request is created.
                        if (on_Behalf_Of == null)
                            throw new global::System.ArgumentNullException("on_Behalf_Of");
                        else
                            request_.Headers.TryAddWithoutValidation("On-Behalf-Of", ConvertToString(on_Behalf_Of, global::System.Globalization.CultureInfo.InvariantCulture));

                    // The connection header is omitted when null.
                    if (sIGNALR_CONNECTION_ID != null)
                        request_.Headers.TryAddWithoutValidation("SIGNALR-CONNECTION-ID", ConvertToString(sIGNALR_CONNECTION_ID, global::System.Globalization.CultureInfo.InvariantCulture));

                    // The body is an empty UTF-8 string; the ids travel in the path and lumaId in
                    // the query.
                    request_.Content = new global::System.Net.Http.StringContent(string.Empty, global::System.Text.Encoding.UTF8, "application/json");
                    request_.Method = new global::System.Net.Http.HttpMethod("POST");
                    request_.Headers.Accept.Add(global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

                    var urlBuilder_ = new global::System.Text.StringBuilder();
                    if (!string.IsNullOrEmpty(_baseUrl)) urlBuilder_.Append(_baseUrl);
                    urlBuilder_.Append("api/v2/library/projects/");
                    urlBuilder_.Append(global::System.Uri.EscapeDataString(ConvertToString(projectId, global::System.Globalization.CultureInfo.InvariantCulture)));
                    // The path uses from-source-import rather than from-import, followed by the
                    // import id and the singular /source.
                    urlBuilder_.Append("/from-source-import/");
                    // The Guid is formatted through ConvertToString with the invariant culture and
                    // escaped like the other path segments.
                    urlBuilder_.Append(global::System.Uri.EscapeDataString(ConvertToString(sourceImportId, global::System.Globalization.CultureInfo.InvariantCulture)));
                    urlBuilder_.Append("/source");
                    // The question mark and the trim below work as in the recording call: with no
                    // lumaId the URL ends at /source.
                    urlBuilder_.Append('?');
                    if (lumaId != null)
                    {
                        urlBuilder_.Append(global::System.Uri.EscapeDataString("lumaId")).Append('=').Append(global::System.Uri.EscapeDataString(ConvertToString(lumaId, global::System.Globalization.CultureInfo.InvariantCulture))).Append('&');
                    }
                    // Removes the trailing ampersand or the lone question mark left by the query
                    // builder.
                    urlBuilder_.Length--;

                    var url_ = urlBuilder_.ToString();
                    request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);

                    // Headers-only completion; the finally block below disposes the response after
                    // the body is read.
                    var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                    var disposeResponse_ = true;
                    try
                    {
                        // Headers are merged with content headers overriding response headers on a
                        // duplicate key.
                        var headers_ = new global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.IEnumerable<string>>();
                        foreach (var item_ in response_.Headers)
                            headers_[item_.Key] = item_.Value;
                        if (response_.Content != null && response_.Content.Headers != null)
                        {
                            foreach (var item_ in response_.Content.Headers)
                                headers_[item_.Key] = item_.Value;
                        }

                        var status_ = (int)response_.StatusCode;
                        // 201 is the only success code; a null parsed object throws instead of
                        // being returned.
                        if (status_ == 201)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<global::ObsaDex.Api.PresentationApi.SourceResponse>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new PresentationApiClientException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                            }
                            return objectResponse_.Object;
                        }
                        else
                        if (status_ == 401)
                        {
                            // 401 keeps raw text only, empty when there is no content.
                            var responseText_ = (response_.Content == null) ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                            throw new PresentationApiClientException("Unauthorized", status_, responseText_, headers_, null);
                        }
                        else
                        if (status_ == 403)
                        {
                            // Unlike the other two creation calls, 403 here is parsed as
                            // ProblemDetails, and a body that reads as null raises the non-generic
                            // exception.
                            var objectResponse_ = await ReadObjectResponseAsync<global::ObsaDex.Api.PresentationApi.ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new PresentationApiClientException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                            }
                            throw new PresentationApiClientException<global::ObsaDex.Api.PresentationApi.ProblemDetails>("Forbidden", status_, objectResponse_.Text, headers_, objectResponse_.Object, null);
                        }
                        else
                        if (status_ == 404)
                        {
                            // 404 and 409 follow the same ProblemDetails pattern.
                            var objectResponse_ = await ReadObjectResponseAsync<global::ObsaDex.Api.PresentationApi.ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new PresentationApiClientException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                            }
                            throw new PresentationApiClientException<global::ObsaDex.Api.PresentationApi.ProblemDetails>("Not Found", status_, objectResponse_.Text, headers_, objectResponse_.Object, null);
                        }
                        else
                        if (status_ == 409)
                        {
                            var objectResponse_ = await ReadObjectResponseAsync<global::ObsaDex.Api.PresentationApi.ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                            if (objectResponse_.Object == null)
                            {
                                throw new PresentationApiClientException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                            }
                            throw new PresentationApiClientException<global::ObsaDex.Api.PresentationApi.ProblemDetails>("Conflict", status_, objectResponse_.Text, headers_, objectResponse_.Object, null);
                        }
                        else
                        {
                            // This call has no 415 or 422 branch, so those codes reach this
                            // unexpected-status exception with raw text.
                            var responseText_ = (response_.Content == null) ? null : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                            throw new PresentationApiClientException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null);
                        }
                    }
                    finally
                    {
                        // The response is disposed on every exit from the try.
                        if (disposeResponse_)
                            response_.Dispose();
                    }
                }
            }
            finally
            {
                // The shared client stays open for later calls.
                if (disposeClient_)
                    client_.Dispose();
            }
        }
    }
}
