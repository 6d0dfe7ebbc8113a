/*
 * Client methods that POST one chunk of a chunked file upload as multipart form data and turn the
 * HTTP reply into a typed result or an exception. Each method runs the same steps: it gets a
 * request from CreateHttpRequestMessageAsync, adds the required identity headers, builds the
 * multipart body from four chunk fields and the file, appends a fixed path to _baseUrl, sends
 * through the shared _httpClient, then branches on the status code. The three methods differ only
 * in the path, the optional SignalR header, the 201 result type, and whether 413, 415 and 422
 * replies are parsed as ProblemDetails.
 */
#nullable enable
using System = global::System;

namespace ObsaDex.Api.PresentationApi {
    public partial class PresentationApiClient : global::ObsaDex.Api.PresentationApi.PresentationApiBase, global::ObsaDex.Api.PresentationApi.IPresentationApiClient {
        /// <param name="file">Content-Type: application/octet-stream</param>
        /// <returns>Created</returns>
        /// <exception cref="global::ObsaDex.Api.PresentationApi.PresentationApiClientException">A server side error occurred.</exception>
        public virtual async global::System.Threading.Tasks.Task<string> UploadLogoAsync(
            string on_Behalf_Of,
            string x_Requested_By,
            string? _chunkSize = default,
            string? _currentChunkSize = default,
            string? _chunkNumber = default,
            string? _totalSize = default,
            FileParameter? file = default,
            global::System.Threading.CancellationToken cancellationToken = default
        ) {
            // The field client is used as is rather than a new one per call, so connection reuse
            // and any default headers or BaseAddress set on it apply to every upload.
            global::System.Net.Http.HttpClient client_ = _httpClient;
            // This flag stays false in this method, so the outer finally leaves the shared client
            // alive for later calls.
            bool disposeClient_ = false;
            try {
                // The using declaration disposes the request, and with it the multipart body, when
                // the method exits, whether by return or by any of the exceptions below.
                using var request_ = await CreateHttpRequestMessageAsync(cancellationToken).ConfigureAwait(false);
                // Both identity headers are required: a null value throws ArgumentNullException
                // before any body is built or anything is sent. TryAddWithoutValidation skips
                // header format checks, so an odd value is passed through as given.
                if (on_Behalf_Of == null)
                    throw new global::System.ArgumentNullException("on_Behalf_Of");
                else
                    request_.Headers.TryAddWithoutValidation("On-Behalf-Of", ConvertToString(on_Behalf_Of, global::System.Globalization.CultureInfo.InvariantCulture));
                if (x_Requested_By == null)
                    throw new global::System.ArgumentNullException("x_Requested_By");
                else
                    request_.Headers.TryAddWithoutValidation("X-Requested-By", ConvertToString(x_Requested_By, global::System.Globalization.CultureInfo.InvariantCulture));

                // A fresh Guid string per call is the multipart boundary. Its default format holds
                // only hex digits and hyphens, which cannot appear by chance in the text fields
                // and need no quoting in the header.
                var boundary_ = global::System.Guid.NewGuid().ToString();
                var multipartContent_ = new global::System.Net.Http.MultipartFormDataContent(boundary_);
                // MultipartFormDataContent writes its own Content-Type with the boundary in
                // quotes. Removing it and adding it back gives "multipart/form-data;
                // boundary=<guid>" with the boundary unquoted, and the value still matches the
                // boundary used in the body.
                multipartContent_.Headers.Remove("Content-Type");
                multipartContent_.Headers.TryAddWithoutValidation("Content-Type", "multipart/form-data; boundary=" + boundary_);
                // The four chunk fields are required even though their parameters default to null.
                // Leaving any of them out throws ArgumentNullException, and it is thrown in this
                // order: _chunkSize, _currentChunkSize, _chunkNumber, _totalSize. Each field goes
                // in as a text part named exactly as the parameter, leading underscore included.
                if (_chunkSize == null)
                    throw new global::System.ArgumentNullException("_chunkSize");
                else
                    multipartContent_.Add(new global::System.Net.Http.StringContent(ConvertToString(_chunkSize, global::System.Globalization.CultureInfo.InvariantCulture)), "_chunkSize");
                if (_currentChunkSize == null)
                    throw new global::System.ArgumentNullException("_currentChunkSize");
                else
                    multipartContent_.Add(new global::System.Net.Http.StringContent(ConvertToString(_currentChunkSize, global::System.Globalization.CultureInfo.InvariantCulture)), "_currentChunkSize");
                if (_chunkNumber == null)
                    throw new global::System.ArgumentNullException("_chunkNumber");
                else
                    multipartContent_.Add(new global::System.Net.Http.StringContent(ConvertToString(_chunkNumber, global::System.Globalization.CultureInfo.InvariantCulture)), "_chunkNumber");
                if (_totalSize == null)
                    throw new global::System.ArgumentNullException("_totalSize");
                else
                    multipartContent_.Add(new global::System.Net.Http.StringContent(ConvertToString(_totalSize, global::System.Globalization.CultureInfo.InvariantCulture)), "_totalSize");
                // The file part is also required. A null file throws ArgumentNullException after
                // the text parts have been added, but still before the request is sent.
                if (file == null)
                    throw new global::System.ArgumentNullException("file");
                else {
                    // The stream is wrapped rather than read here. Its bytes are pulled when
                    // SendAsync writes the body, so the caller must keep file.Data open and
                    // positioned at the data until the call completes.
                    var content_file = new global::System.Net.Http.StreamContent(file.Data);
                    // With a null or empty ContentType the part carries no Content-Type of its
                    // own. A non-empty value that is not a valid media type makes Parse throw
                    // FormatException before sending.
                    if (!string.IsNullOrEmpty(file.ContentType)) {
                        content_file.Headers.ContentType = global::System.Net.Http.Headers.MediaTypeHeaderValue.Parse(file.ContentType);
                    }
                    // The form field name is always "file". The filename in the part's disposition
                    // falls back to "file" when none is given, so FileName = null uploads as
                    // filename file.
                    multipartContent_.Add(content_file, "file", file.FileName ?? "file");
                }
                // From here the request owns the multipart body, so the using on request_ also
                // disposes it.
                request_.Content = multipartContent_;
                request_.Method = new global::System.Net.Http.HttpMethod("POST");
                // JSON is the only media type asked for, which matches the ReadObjectResponseAsync
                // calls on the 201 branch.
                request_.Headers.Accept.Add(global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

                // _baseUrl is concatenated with no separator, so it must end in a slash. A base
                // ending in "/" yields base + "api/v1/upload/customLogo", while a base without it
                // glues "api" onto its last segment.
                var urlBuilder_ = new global::System.Text.StringBuilder();
                if (!string.IsNullOrEmpty(_baseUrl))
                    urlBuilder_.Append(_baseUrl);

                // Operation Path: "api/v1/upload/customLogo"
                urlBuilder_.Append("api/v1/upload/customLogo");
                var url_ = urlBuilder_.ToString();
                // RelativeOrAbsolute accepts an empty _baseUrl. The URI is then the relative path
                // alone, and HttpClient resolves it against its BaseAddress, or fails to send if
                // none is set.
                request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);

                // ResponseHeadersRead returns as soon as the headers arrive and leaves the body
                // unread on the connection. That is why the response is disposed in the finally
                // below, even on the exception branches.
                var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                // Nothing in this method sets the flag to false, so the response is disposed on
                // every path once it has been received.
                var disposeResponse_ = true;
                try {
                    // Every header is gathered into one map for the readers and the exceptions.
                    // Content headers are copied second and replace any response header with the
                    // same key.
                    var headers_ = new global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.IEnumerable<string>>();
                    foreach (var item_ in response_.Headers)
                        headers_[item_.Key] = item_.Value;
                    // Content headers are copied only when the response carries content.
                    if (response_.Content != null && response_.Content.Headers != null) {
                        foreach (var item_ in response_.Content.Headers)
                            headers_[item_.Key] = item_.Value;
                    }

                    // The numeric code drives the branches. Only 201 returns, and every other code
                    // ends in PresentationApiClientException.
                    var status_ = (int)response_.StatusCode;
                    if (status_ == 201) {
                        var objectResponse_ = await ReadObjectResponseAsync<string>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        // A 201 whose body deserializes to null is treated as an error. The
                        // exception keeps the raw text that ReadObjectResponseAsync read, for
                        // diagnosis.
                        if (objectResponse_.Object == null) {
                            throw new PresentationApiClientException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                        }

                        return objectResponse_.Object;
                    } else if (status_ == 202) {
                        // A 202 is not a success here: the body text, or an empty string when
                        // there is no content, goes into an exception whose message is "Accepted".
                        var responseText_ = response_.Content == null ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                        throw new PresentationApiClientException("Accepted", status_, responseText_, headers_, null);
                    } else if (status_ == 401) {
                        // 401 and 403 are reported with the raw body text and the header map, with
                        // no attempt to parse the body.
                        var responseText_ = response_.Content == null ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                        throw new PresentationApiClientException("Unauthorized", status_, responseText_, headers_, null);
                    } else if (status_ == 403) {
                        var responseText_ = response_.Content == null ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                        throw new PresentationApiClientException("Forbidden", status_, responseText_, headers_, null);
                    } else
                    {
                        // For any code not listed, the text is null rather than empty when there
                        // is no content, unlike the named branches above. The message includes the
                        // number: a 500 gives "The HTTP status code of the response was not
                        // expected (500)."
                        var responseText_ = ( response_.Content == null ) ? null : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                        throw new PresentationApiClientException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null);
                    }
                } finally {
                    // This runs after a return or a throw from the status branches, so the
                    // streamed body and its connection are always released.
                    if (disposeResponse_)
                        response_.Dispose();
                }
            } finally {
                // Because disposeClient_ is never set, this does nothing, and the shared client
                // outlives the call.
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <param name="file">Content-Type: application/octet-stream</param>
        /// <returns>Created</returns>
        /// <exception cref="global::ObsaDex.Api.PresentationApi.PresentationApiClientException{global::ObsaDex.Api.PresentationApi.ProblemDetails}">Content Too Large</exception>
        /// <exception cref="global::ObsaDex.Api.PresentationApi.PresentationApiClientException{global::ObsaDex.Api.PresentationApi.ProblemDetails}">Unsupported Media Type</exception>
        /// <exception cref="global::ObsaDex.Api.PresentationApi.PresentationApiClientException{global::ObsaDex.Api.PresentationApi.ProblemDetails}">Unprocessable Content</exception>
        /// <exception cref="global::ObsaDex.Api.PresentationApi.PresentationApiClientException">A server side error occurred.</exception>
        public virtual async global::System.Threading.Tasks.Task<SceneAndSourceResponse> UploadFileToNewProjectAsync(
            string on_Behalf_Of,
            string x_Requested_By,
            string? sIGNALR_CONNECTION_ID = default,
            string? _chunkSize = default,
            string? _currentChunkSize = default,
            string? _chunkNumber = default,
            string? _totalSize = default,
            FileParameter? file = default,
            global::System.Threading.CancellationToken cancellationToken = default
        ) {
            // Same send sequence as the upload above, but this operation returns a
            // SceneAndSourceResponse on 201 and parses ProblemDetails for 413, 415 and 422.
            global::System.Net.Http.HttpClient client_ = _httpClient;
            bool disposeClient_ = false;
            try {
                // The request is created before any argument is checked, so a null header or field
                // still costs one call to CreateHttpRequestMessageAsync, and the using disposes
                // that request.
                using var request_ = await CreateHttpRequestMessageAsync(cancellationToken).ConfigureAwait(false);
                if (on_Behalf_Of == null)
                    throw new global::System.ArgumentNullException("on_Behalf_Of");
                else
                    request_.Headers.TryAddWithoutValidation("On-Behalf-Of", ConvertToString(on_Behalf_Of, global::System.Globalization.CultureInfo.InvariantCulture));
                if (x_Requested_By == null)
                    throw new global::System.ArgumentNullException("x_Requested_By");
                else
                    request_.Headers.TryAddWithoutValidation("X-Requested-By", ConvertToString(x_Requested_By, global::System.Globalization.CultureInfo.InvariantCulture));
                // The SignalR connection header is optional: null omits it entirely, while any
                // other value, even an empty string, is sent as given.
                if (sIGNALR_CONNECTION_ID != null)
                    request_.Headers.TryAddWithoutValidation("SIGNALR-CONNECTION-ID", ConvertToString(sIGNALR_CONNECTION_ID, global::System.Globalization.CultureInfo.InvariantCulture));

                // The boundary handling is the same as in the logo upload. The unquoted boundary
                // in Content-Type must match the one MultipartFormDataContent writes between
                // parts.
                var boundary_ = global::System.Guid.NewGuid().ToString();
                var multipartContent_ = new global::System.Net.Http.MultipartFormDataContent(boundary_);
                multipartContent_.Headers.Remove("Content-Type");
                multipartContent_.Headers.TryAddWithoutValidation("Content-Type", "multipart/form-data; boundary=" + boundary_);
                if (_chunkSize == null)
                    throw new global::System.ArgumentNullException("_chunkSize");
                else
                    multipartContent_.Add(new global::System.Net.Http.StringContent(ConvertToString(_chunkSize, global::System.Globalization.CultureInfo.InvariantCulture)), "_chunkSize");
                if (_currentChunkSize == null)
                    throw new global::System.ArgumentNullException("_currentChunkSize");
                else
                    multipartContent_.Add(new global::System.Net.Http.StringContent(ConvertToString(_currentChunkSize, global::System.Globalization.CultureInfo.InvariantCulture)), "_currentChunkSize");
                if (_chunkNumber == null)
                    throw new global::System.ArgumentNullException("_chunkNumber");
                else
                    multipartContent_.Add(new global::System.Net.Http.StringContent(ConvertToString(_chunkNumber, global::System.Globalization.CultureInfo.InvariantCulture)), "_chunkNumber");
                if (_totalSize == null)
                    throw new global::System.ArgumentNullException("_totalSize");
                else
                    multipartContent_.Add(new global::System.Net.Http.StringContent(ConvertToString(_totalSize, global::System.Globalization.CultureInfo.InvariantCulture)), "_totalSize");
                // The chunk fields are checked in the same order as before, and the file part is
                // added last. A caller missing both _chunkSize and file sees the _chunkSize error
                // first.
                if (file == null)
                    throw new global::System.ArgumentNullException("file");
                else {
                    var content_file = new global::System.Net.Http.StreamContent(file.Data);
                    if (!string.IsNullOrEmpty(file.ContentType)) {
                        content_file.Headers.ContentType = global::System.Net.Http.Headers.MediaTypeHeaderValue.Parse(file.ContentType);
                    }
                    multipartContent_.Add(content_file, "file", file.FileName ?? "file");
                }
                request_.Content = multipartContent_;
                request_.Method = new global::System.Net.Http.HttpMethod("POST");
                request_.Headers.Accept.Add(global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

                var urlBuilder_ = new global::System.Text.StringBuilder();
                if (!string.IsNullOrEmpty(_baseUrl))
                    urlBuilder_.Append(_baseUrl);

                // Operation Path: "api/v1/library/recordings"
                urlBuilder_.Append("api/v1/library/recordings");
                var url_ = urlBuilder_.ToString();
                request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);

                // The body stream and the file stream are consumed here, during the send. A
                // cancelled token can stop the send partway, and the chunk is then not delivered.
                var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                var disposeResponse_ = true;
                try {
                    var headers_ = new global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.IEnumerable<string>>();
                    foreach (var item_ in response_.Headers)
                        headers_[item_.Key] = item_.Value;
                    if (response_.Content != null && response_.Content.Headers != null) {
                        foreach (var item_ in response_.Content.Headers)
                            headers_[item_.Key] = item_.Value;
                    }

                    // 201 returns the parsed result. 202, 401 and 403 throw with raw text, and
                    // 413, 415 and 422 throw with a parsed body.
                    var status_ = (int)response_.StatusCode;
                    // A non-null SceneAndSourceResponse is returned, and a null deserialization
                    // becomes an exception rather than a null result.
                    if (status_ == 201) {
                        var objectResponse_ = await ReadObjectResponseAsync<SceneAndSourceResponse>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null) {
                            throw new PresentationApiClientException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                        }

                        return objectResponse_.Object;
                    } else if (status_ == 202) {
                        var responseText_ = response_.Content == null ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                        throw new PresentationApiClientException("Accepted", status_, responseText_, headers_, null);
                    } else if (status_ == 401) {
                        var responseText_ = response_.Content == null ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                        throw new PresentationApiClientException("Unauthorized", status_, responseText_, headers_, null);
                    } else if (status_ == 403) {
                        var responseText_ = response_.Content == null ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                        throw new PresentationApiClientException("Forbidden", status_, responseText_, headers_, null);
                    } else if (status_ == 413) {
                        // For 413 the body is parsed as ProblemDetails. If the parse yields null,
                        // a plain exception with the raw text is thrown, and the caller gets no
                        // typed exception.
                        var objectResponse_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null) {
                            throw new PresentationApiClientException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                        }
                        // The generic exception carries both the raw text and the parsed
                        // ProblemDetails, so callers can catch
                        // PresentationApiClientException<ProblemDetails> to read structured error
                        // details for this code.
                        throw new PresentationApiClientException<ProblemDetails>("Content Too Large", status_, objectResponse_.Text, headers_, objectResponse_.Object, null);
                    } else if (status_ == 415) {
                        var objectResponse_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null) {
                            throw new PresentationApiClientException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                        }
                        throw new PresentationApiClientException<ProblemDetails>("Unsupported Media Type", status_, objectResponse_.Text, headers_, objectResponse_.Object, null);
                    } else if (status_ == 422) {
                        // 422 follows the 413 pattern. Only the message text differs:
                        // "Unprocessable Content" instead of "Content Too Large", while 415 gives
                        // "Unsupported Media Type".
                        var objectResponse_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null) {
                            throw new PresentationApiClientException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                        }
                        throw new PresentationApiClientException<ProblemDetails>("Unprocessable Content", status_, objectResponse_.Text, headers_, objectResponse_.Object, null);
                    } else
                    {
                        // Any unlisted code, including a 200 or 204, lands here with the raw text,
                        // or null without content, and the numeric code in the message.
                        var responseText_ = ( response_.Content == null ) ? null : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                        throw new PresentationApiClientException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null);
                    }
                } finally {
                    // The response is released whether the method returns the result or throws any
                    // of the six typed or plain exceptions above.
                    if (disposeResponse_)
                        response_.Dispose();
                }
            } finally {
                if (disposeClient_)
                    client_.Dispose();
            }
        }

        /// <param name="file">Content-Type: application/octet-stream</param>
        /// <returns>Created</returns>
        /// <exception cref="global::ObsaDex.Api.PresentationApi.PresentationApiClientException{global::ObsaDex.Api.PresentationApi.ProblemDetails}">Content Too Large</exception>
        /// <exception cref="global::ObsaDex.Api.PresentationApi.PresentationApiClientException{global::ObsaDex.Api.PresentationApi.ProblemDetails}">Unsupported Media Type</exception>
        /// <exception cref="global::ObsaDex.Api.PresentationApi.PresentationApiClientException{global::ObsaDex.Api.PresentationApi.ProblemDetails}">Unprocessable Content</exception>
        /// <exception cref="global::ObsaDex.Api.PresentationApi.PresentationApiClientException">A server side error occurred.</exception>
        public virtual async global::System.Threading.Tasks.Task<SceneAndSourceResponse> UploadFileToNewProject2Async(
            string on_Behalf_Of,
            string x_Requested_By,
            string? sIGNALR_CONNECTION_ID = default,
            string? _chunkSize = default,
            string? _currentChunkSize = default,
            string? _chunkNumber = default,
            string? _totalSize = default,
            FileParameter? file = default,
            global::System.Threading.CancellationToken cancellationToken = default
        ) {
            // Identical to the previous upload except for the path, so a change to one should
            // usually be mirrored in the other.
            global::System.Net.Http.HttpClient client_ = _httpClient;
            bool disposeClient_ = false;
            try {
                using var request_ = await CreateHttpRequestMessageAsync(cancellationToken).ConfigureAwait(false);
                if (on_Behalf_Of == null)
                    throw new global::System.ArgumentNullException("on_Behalf_Of");
                else
                    request_.Headers.TryAddWithoutValidation("On-Behalf-Of", ConvertToString(on_Behalf_Of, global::System.Globalization.CultureInfo.InvariantCulture));
                if (x_Requested_By == null)
                    throw new global::System.ArgumentNullException("x_Requested_By");
                else
                    request_.Headers.TryAddWithoutValidation("X-Requested-By", ConvertToString(x_Requested_By, global::System.Globalization.CultureInfo.InvariantCulture));
                // As above, the SignalR header is sent only when the parameter is not null.
                if (sIGNALR_CONNECTION_ID != null)
                    request_.Headers.TryAddWithoutValidation("SIGNALR-CONNECTION-ID", ConvertToString(sIGNALR_CONNECTION_ID, global::System.Globalization.CultureInfo.InvariantCulture));

                // Each call gets its own boundary, so concurrent chunk uploads never share one.
                var boundary_ = global::System.Guid.NewGuid().ToString();
                var multipartContent_ = new global::System.Net.Http.MultipartFormDataContent(boundary_);
                multipartContent_.Headers.Remove("Content-Type");
                multipartContent_.Headers.TryAddWithoutValidation("Content-Type", "multipart/form-data; boundary=" + boundary_);
                if (_chunkSize == null)
                    throw new global::System.ArgumentNullException("_chunkSize");
                else
                    multipartContent_.Add(new global::System.Net.Http.StringContent(ConvertToString(_chunkSize, global::System.Globalization.CultureInfo.InvariantCulture)), "_chunkSize");
                if (_currentChunkSize == null)
                    throw new global::System.ArgumentNullException("_currentChunkSize");
                else
                    multipartContent_.Add(new global::System.Net.Http.StringContent(ConvertToString(_currentChunkSize, global::System.Globalization.CultureInfo.InvariantCulture)), "_currentChunkSize");
                if (_chunkNumber == null)
                    throw new global::System.ArgumentNullException("_chunkNumber");
                else
                    multipartContent_.Add(new global::System.Net.Http.StringContent(ConvertToString(_chunkNumber, global::System.Globalization.CultureInfo.InvariantCulture)), "_chunkNumber");
                if (_totalSize == null)
                    throw new global::System.ArgumentNullException("_totalSize");
                else
                    multipartContent_.Add(new global::System.Net.Http.StringContent(ConvertToString(_totalSize, global::System.Globalization.CultureInfo.InvariantCulture)), "_totalSize");
                // The file part is validated and attached exactly as in the other two methods,
                // under the field name "file".
                if (file == null)
                    throw new global::System.ArgumentNullException("file");
                else {
                    var content_file = new global::System.Net.Http.StreamContent(file.Data);
                    if (!string.IsNullOrEmpty(file.ContentType)) {
                        content_file.Headers.ContentType = global::System.Net.Http.Headers.MediaTypeHeaderValue.Parse(file.ContentType);
                    }
                    multipartContent_.Add(content_file, "file", file.FileName ?? "file");
                }
                request_.Content = multipartContent_;
                request_.Method = new global::System.Net.Http.HttpMethod("POST");
                request_.Headers.Accept.Add(global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse("application/json"));

                var urlBuilder_ = new global::System.Text.StringBuilder();
                if (!string.IsNullOrEmpty(_baseUrl))
                    urlBuilder_.Append(_baseUrl);

                // Operation Path: "api/v1/library/recordings/projects/import"
                urlBuilder_.Append("api/v1/library/recordings/projects/import");
                // With a base ending in "/", the final URL is the base followed by
                // "api/v1/library/recordings/projects/import". Without that slash the path joins
                // the base's last segment.
                var url_ = urlBuilder_.ToString();
                request_.RequestUri = new global::System.Uri(url_, global::System.UriKind.RelativeOrAbsolute);

                // Reading stops at the headers, and the body stays unread until a branch below
                // reads it or the finally disposes it.
                var response_ = await client_.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                var disposeResponse_ = true;
                try {
                    var headers_ = new global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.IEnumerable<string>>();
                    foreach (var item_ in response_.Headers)
                        headers_[item_.Key] = item_.Value;
                    if (response_.Content != null && response_.Content.Headers != null) {
                        foreach (var item_ in response_.Content.Headers)
                            headers_[item_.Key] = item_.Value;
                    }

                    var status_ = (int)response_.StatusCode;
                    // The success rule matches UploadFileToNewProjectAsync: only 201 with a
                    // non-null parsed body returns a value.
                    if (status_ == 201) {
                        var objectResponse_ = await ReadObjectResponseAsync<SceneAndSourceResponse>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null) {
                            throw new PresentationApiClientException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                        }

                        return objectResponse_.Object;
                    } else if (status_ == 202) {
                        var responseText_ = response_.Content == null ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                        throw new PresentationApiClientException("Accepted", status_, responseText_, headers_, null);
                    } else if (status_ == 401) {
                        var responseText_ = response_.Content == null ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                        throw new PresentationApiClientException("Unauthorized", status_, responseText_, headers_, null);
                    } else if (status_ == 403) {
                        var responseText_ = response_.Content == null ? string.Empty : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                        throw new PresentationApiClientException("Forbidden", status_, responseText_, headers_, null);
                    } else if (status_ == 413) {
                        // 413, 415 and 422 each parse ProblemDetails, then throw either the typed
                        // exception or, on a null parse, a plain one with the raw text.
                        var objectResponse_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null) {
                            throw new PresentationApiClientException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                        }
                        throw new PresentationApiClientException<ProblemDetails>("Content Too Large", status_, objectResponse_.Text, headers_, objectResponse_.Object, null);
                    } else if (status_ == 415) {
                        var objectResponse_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null) {
                            throw new PresentationApiClientException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                        }
                        throw new PresentationApiClientException<ProblemDetails>("Unsupported Media Type", status_, objectResponse_.Text, headers_, objectResponse_.Object, null);
                    } else if (status_ == 422) {
                        var objectResponse_ = await ReadObjectResponseAsync<ProblemDetails>(response_, headers_, cancellationToken).ConfigureAwait(false);
                        if (objectResponse_.Object == null) {
                            throw new PresentationApiClientException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                        }
                        throw new PresentationApiClientException<ProblemDetails>("Unprocessable Content", status_, objectResponse_.Text, headers_, objectResponse_.Object, null);
                    } else
                    {
                        // Unlisted codes become a plain exception. Text is null when the response
                        // has no content.
                        var responseText_ = ( response_.Content == null ) ? null : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                        throw new PresentationApiClientException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null);
                    }
                } finally {
                    // Disposal of the response is unconditional here, as in the other two methods.
                    if (disposeResponse_)
                        response_.Dispose();
                }
            } finally {
                // The shared client is kept, because the flag checked here never becomes true.
                if (disposeClient_)
                    client_.Dispose();
            }
        }
    }

}

#pragma warning restore  1591
#nullable restore
