using ObsaDex.Api.Common;

namespace ObsaDex.Api.PresentationApi
{
    /// <summary>
    /// Settings of a <see cref="PresentationApiClient"/>: where each request gets its token and the
    /// Authorization scheme it is sent under.
    /// </summary>
    public class PresentationApiConfiguration : AbstractApiConfiguration
    {
        /// <summary>
        /// The token provider is called once for every request; without one, requests go out
        /// without an Authorization header.
        /// </summary>
        public PresentationApiConfiguration(Func<Task<string>> tokenProvider = null, string authScheme = DefaultAuthHeaderScheme)
            : base(tokenProvider, authScheme)
        {
        }
    }
}
