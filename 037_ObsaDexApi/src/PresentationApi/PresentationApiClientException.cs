namespace ObsaDex.Api.PresentationApi
{
    /// <summary>
    /// An answer of the presentation API that the called operation does not return as a result: an
    /// unexpected status, or a body that is missing or can't be read.
    /// </summary>
    public class PresentationApiClientException : System.Exception
    {
        public PresentationApiClientException(string message, int statusCode, string response, System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.IEnumerable<string>> headers, System.Exception innerException)
            : base(message, innerException)
        {
            StatusCode = statusCode;
            Response = response;
            Headers = headers;
        }

        public int StatusCode { get; private set; }

        /// <summary>
        /// The response body as text; empty or null when the answer had none.
        /// </summary>
        public string Response { get; private set; }

        /// <summary>
        /// Response and content headers in one map.
        /// </summary>
        public System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.IEnumerable<string>> Headers { get; private set; }

        public override string ToString()
        {
            return string.Format("HTTP Response: \n\n{0}\n\n{1}", Response, base.ToString());
        }
    }
}
