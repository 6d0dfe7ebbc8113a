namespace ObsaDex.Api.PresentationApi
{
    /// <summary>
    /// A file sent as one multipart part. The client reads <see cref="Data"/> only while the request
    /// is sent, and disposing the request disposes it.
    /// </summary>
    public class FileParameter
    {
        public FileParameter(System.IO.Stream data, string fileName = null, string contentType = null)
        {
            Data = data;
            FileName = fileName;
            ContentType = contentType;
        }

        public System.IO.Stream Data { get; private set; }

        /// <summary>
        /// Null sends the part with the file name "file".
        /// </summary>
        public string FileName { get; private set; }

        /// <summary>
        /// Null or empty sends the part without a Content-Type header.
        /// </summary>
        public string ContentType { get; private set; }
    }
}
