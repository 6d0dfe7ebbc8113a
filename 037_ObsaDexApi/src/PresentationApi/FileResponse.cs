namespace ObsaDex.Api.PresentationApi
{
    /// <summary>
    /// A downloaded file whose body is still on the connection. Disposing it closes the stream and
    /// the HTTP response it reads from.
    /// </summary>
    public class FileResponse : System.IDisposable
    {
        private readonly System.IDisposable _response;

        public FileResponse(System.IO.Stream stream, System.IDisposable response)
        {
            Stream = stream;
            _response = response;
        }

        public System.IO.Stream Stream { get; private set; }

        public void Dispose()
        {
            Stream?.Dispose();
            _response?.Dispose();
        }
    }
}
