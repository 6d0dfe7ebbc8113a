namespace ObsaDex.Api.PresentationApi
{
    using System = global::System;

    /// <summary>
    /// The team library operations: teams, a team's media, the folder tree and the media download.
    /// The paths of these four are not in the operations that came with the client; they follow the
    /// api/v1 and api/v2 layout of the others. Each one answers 200 only; any other status throws.
    /// </summary>
    public partial class PresentationApiClient
    {
        /// <summary>
        /// The client never disposes <paramref name="httpClient"/>; its owner does.
        /// </summary>
        public PresentationApiClient(PresentationApiConfiguration configuration, global::System.Net.Http.HttpClient httpClient)
            : base(configuration, httpClient)
        {
        }

        /// <returns>The teams the user belongs to.</returns>
        /// <exception cref="PresentationApiClientException">A server side error occurred.</exception>
        public virtual global::System.Threading.Tasks.Task<global::System.Collections.Generic.ICollection<TeamResponse>> GetTeamsAsync(string on_Behalf_Of, global::System.Threading.CancellationToken cancellationToken = default)
        {
            return GetObjectAsync<global::System.Collections.Generic.ICollection<TeamResponse>>("api/v1/teams", on_Behalf_Of, cancellationToken);
        }

        /// <param name="folderHash">Only the media of this folder; null for the team's top level.</param>
        /// <param name="mediaContentFilter">Each kind goes as its own query value.</param>
        /// <returns>The media of the team.</returns>
        /// <exception cref="PresentationApiClientException">A server side error occurred.</exception>
        public virtual global::System.Threading.Tasks.Task<global::System.Collections.Generic.ICollection<MediaDetails>> GetMediaAllAsync(string teamId, string on_Behalf_Of, string folderHash = null, string from = null, int? take = null, string orderBy = null, bool? descending = null, bool? includeExcludedMedia = null, global::System.Collections.Generic.IEnumerable<MediaContentType> mediaContentFilter = null, global::System.Threading.CancellationToken cancellationToken = default)
        {
            if (teamId == null)
                throw new global::System.ArgumentNullException("teamId");

            var urlBuilder_ = new global::System.Text.StringBuilder();
            urlBuilder_.Append("api/v1/teams/");
            urlBuilder_.Append(global::System.Uri.EscapeDataString(ConvertToString(teamId, global::System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/media");
            urlBuilder_.Append('?');
            AppendQuery(urlBuilder_, "folderHash", folderHash);
            AppendQuery(urlBuilder_, "from", from);
            AppendQuery(urlBuilder_, "take", take);
            AppendQuery(urlBuilder_, "orderBy", orderBy);
            AppendQuery(urlBuilder_, "descending", descending);
            AppendQuery(urlBuilder_, "includeExcludedMedia", includeExcludedMedia);
            if (mediaContentFilter != null)
            {
                foreach (var item_ in mediaContentFilter)
                {
                    AppendQuery(urlBuilder_, "mediaContentFilter", item_);
                }
            }
            // Drops the last '&', or the '?' when no value was given.
            urlBuilder_.Length--;

            return GetObjectAsync<global::System.Collections.Generic.ICollection<MediaDetails>>(urlBuilder_.ToString(), on_Behalf_Of, cancellationToken);
        }

        /// <param name="userId">The tree of this user's library, when given.</param>
        /// <param name="teamId">The tree of this team's library, when given.</param>
        /// <returns>The root folder, holding the others.</returns>
        /// <exception cref="PresentationApiClientException">A server side error occurred.</exception>
        public virtual global::System.Threading.Tasks.Task<FolderTreeNode> GetFolderTreeAsync(string on_Behalf_Of, string userId = null, string teamId = null, global::System.Threading.CancellationToken cancellationToken = default)
        {
            var urlBuilder_ = new global::System.Text.StringBuilder();
            urlBuilder_.Append("api/v1/folders/tree");
            urlBuilder_.Append('?');
            AppendQuery(urlBuilder_, "userId", userId);
            AppendQuery(urlBuilder_, "teamId", teamId);
            urlBuilder_.Length--;

            return GetObjectAsync<FolderTreeNode>(urlBuilder_.ToString(), on_Behalf_Of, cancellationToken);
        }

        /// <param name="versionId">The version to download; null for the active one.</param>
        /// <returns>The file, still streaming from the connection; the caller disposes it.</returns>
        /// <exception cref="PresentationApiClientException">A server side error occurred.</exception>
        public virtual async global::System.Threading.Tasks.Task<FileResponse> DownloadMedia2Async(string hash, string on_Behalf_Of, string versionId = null, global::System.Threading.CancellationToken cancellationToken = default)
        {
            if (hash == null)
                throw new global::System.ArgumentNullException("hash");

            var urlBuilder_ = new global::System.Text.StringBuilder();
            urlBuilder_.Append("api/v2/media/");
            urlBuilder_.Append(global::System.Uri.EscapeDataString(ConvertToString(hash, global::System.Globalization.CultureInfo.InvariantCulture)));
            urlBuilder_.Append("/download");
            urlBuilder_.Append('?');
            AppendQuery(urlBuilder_, "versionId", versionId);
            urlBuilder_.Length--;

            using (var request_ = await CreateGetRequestAsync(urlBuilder_.ToString(), on_Behalf_Of, "application/octet-stream", cancellationToken).ConfigureAwait(false))
            {
                var response_ = await _httpClient.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false);
                // On success the response stays open: the FileResponse reads the body from it and
                // disposes it.
                var disposeResponse_ = true;
                try
                {
                    var headers_ = CollectHeaders(response_);
                    var status_ = (int)response_.StatusCode;
                    if (status_ == 200)
                    {
                        var responseStream_ = response_.Content == null ? global::System.IO.Stream.Null : await response_.Content.ReadAsStreamAsync(cancellationToken).ConfigureAwait(false);
                        disposeResponse_ = false;
                        return new FileResponse(responseStream_, response_);
                    }

                    var responseText_ = (response_.Content == null) ? null : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                    throw new PresentationApiClientException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null);
                }
                finally
                {
                    if (disposeResponse_)
                        response_.Dispose();
                }
            }
        }

        /// <summary>
        /// Sends a GET to <paramref name="relativeUrl"/> and reads the 200 body as
        /// <typeparamref name="T"/>; a 200 without a body is an error too.
        /// </summary>
        private async global::System.Threading.Tasks.Task<T> GetObjectAsync<T>(string relativeUrl, string on_Behalf_Of, global::System.Threading.CancellationToken cancellationToken)
        {
            using (var request_ = await CreateGetRequestAsync(relativeUrl, on_Behalf_Of, "application/json", cancellationToken).ConfigureAwait(false))
            using (var response_ = await _httpClient.SendAsync(request_, global::System.Net.Http.HttpCompletionOption.ResponseHeadersRead, cancellationToken).ConfigureAwait(false))
            {
                var headers_ = CollectHeaders(response_);
                var status_ = (int)response_.StatusCode;
                if (status_ == 200)
                {
                    var objectResponse_ = await ReadObjectResponseAsync<T>(response_, headers_, cancellationToken).ConfigureAwait(false);
                    if (objectResponse_.Object == null)
                    {
                        throw new PresentationApiClientException("Response was null which was not expected.", status_, objectResponse_.Text, headers_, null);
                    }
                    return objectResponse_.Object;
                }

                var responseText_ = (response_.Content == null) ? null : await ReadAsStringAsync(response_.Content, cancellationToken).ConfigureAwait(false);
                throw new PresentationApiClientException("The HTTP status code of the response was not expected (" + status_ + ").", status_, responseText_, headers_, null);
            }
        }

        /// <summary>
        /// The acting user is required; an empty one is still sent. Disposing the request is the
        /// caller's.
        /// </summary>
        private async global::System.Threading.Tasks.Task<global::System.Net.Http.HttpRequestMessage> CreateGetRequestAsync(string relativeUrl, string on_Behalf_Of, string accept, global::System.Threading.CancellationToken cancellationToken)
        {
            if (on_Behalf_Of == null)
                throw new global::System.ArgumentNullException("on_Behalf_Of");

            var request_ = await CreateHttpRequestMessageAsync(cancellationToken).ConfigureAwait(false);
            request_.Headers.TryAddWithoutValidation("On-Behalf-Of", ConvertToString(on_Behalf_Of, global::System.Globalization.CultureInfo.InvariantCulture));
            request_.Method = new global::System.Net.Http.HttpMethod("GET");
            request_.Headers.Accept.Add(global::System.Net.Http.Headers.MediaTypeWithQualityHeaderValue.Parse(accept));
            // The base URL ends with '/', so the path is joined without a separator.
            request_.RequestUri = new global::System.Uri(_baseUrl + relativeUrl, global::System.UriKind.RelativeOrAbsolute);
            return request_;
        }

        /// <summary>
        /// Response and content headers in one map; a content header wins over a response header
        /// of the same name.
        /// </summary>
        private static global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.IEnumerable<string>> CollectHeaders(global::System.Net.Http.HttpResponseMessage response)
        {
            var headers_ = new global::System.Collections.Generic.Dictionary<string, global::System.Collections.Generic.IEnumerable<string>>();
            foreach (var item_ in response.Headers)
                headers_[item_.Key] = item_.Value;
            if (response.Content != null && response.Content.Headers != null)
            {
                foreach (var item_ in response.Content.Headers)
                    headers_[item_.Key] = item_.Value;
            }
            return headers_;
        }

        /// <summary>
        /// Appends "name=value&amp;" when the value is given; a null value adds nothing.
        /// </summary>
        private void AppendQuery(global::System.Text.StringBuilder urlBuilder, string name, object value)
        {
            if (value == null)
                return;
            urlBuilder.Append(global::System.Uri.EscapeDataString(name)).Append('=').Append(global::System.Uri.EscapeDataString(ConvertToString(value, global::System.Globalization.CultureInfo.InvariantCulture))).Append('&');
        }
    }
}
