namespace ObsaDex.Api.PresentationApi
{
    /// <summary>
    /// An error answer whose body the operation reads as <typeparamref name="TResult"/>.
    /// </summary>
    public class PresentationApiClientException<TResult> : PresentationApiClientException
    {
        public PresentationApiClientException(string message, int statusCode, string response, System.Collections.Generic.IReadOnlyDictionary<string, System.Collections.Generic.IEnumerable<string>> headers, TResult result, System.Exception innerException)
            : base(message, statusCode, response, headers, innerException)
        {
            Result = result;
        }

        public TResult Result { get; private set; }
    }
}
