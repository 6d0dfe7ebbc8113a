// Stand-in for the Google Drive v2 service: puts the local drive handler under the client library's HTTP stack.
using System.Net.Http;
using Google.Apis.Http;

namespace Google.Apis.Drive.v2
{
    /// <summary>
    /// Builds the service's HTTP client as the library does, with <see cref="LocalDriveHandler"/>
    /// as its innermost handler.
    /// </summary>
    internal class LocalDriveHttpClientFactory : HttpClientFactory
    {
        private readonly LocalDriveStore _store;

        internal LocalDriveHttpClientFactory(LocalDriveStore store)
        {
            _store = store;
        }

        protected override HttpMessageHandler CreateHandler(CreateHttpClientArgs args)
        {
            return new LocalDriveHandler(_store, base.CreateHandler(args));
        }
    }
}
