// Stand-in for the Google Drive v2 client library: the files and folders of the drive.
using System.IO;
using Google.Apis.Drive.v2.Data;
using Google.Apis.Services;
using Google.Apis.Upload;
using Google.Apis.Util;
using File = Google.Apis.Drive.v2.Data.File;

namespace Google.Apis.Drive.v2
{
    /// <summary>
    /// Reads, lists and creates files and folders.
    /// </summary>
    public class FilesResource
    {
        private readonly IClientService _service;

        public FilesResource(IClientService service)
        {
            _service = service;
        }

        public GetRequest Get(string fileId)
        {
            return new GetRequest(_service, fileId);
        }

        public ListRequest List()
        {
            return new ListRequest(_service);
        }

        /// <summary>
        /// Creates a file without content, such as a folder.
        /// </summary>
        public InsertRequest Insert(File body)
        {
            return new InsertRequest(_service, body);
        }

        /// <summary>
        /// Creates a file with the content of the stream, uploaded in chunks.
        /// </summary>
        public InsertMediaUpload Insert(File body, Stream stream, string contentType)
        {
            return new InsertMediaUpload(_service, body, stream, contentType);
        }

        /// <summary>
        /// GET files/{fileId}.
        /// </summary>
        public class GetRequest : DriveBaseServiceRequest<File>
        {
            public GetRequest(IClientService service, string fileId)
                : base(service)
            {
                FileId = fileId;
                InitParameters();
            }

            [RequestParameter("fileId", RequestParameterType.Path)]
            public virtual string FileId { get; private set; }

            public override string MethodName => "get";

            public override string HttpMethod => "GET";

            public override string RestPath => "files/{fileId}";

            protected override void InitParameters()
            {
                base.InitParameters();
                AddParameter("fileId", "path");
            }
        }

        /// <summary>
        /// GET files, filtered by a query such as "title = 'a' and 'root' in parents", a page at a time.
        /// </summary>
        public class ListRequest : DriveBaseServiceRequest<FileList>
        {
            public ListRequest(IClientService service)
                : base(service)
            {
                InitParameters();
            }

            [RequestParameter("q", RequestParameterType.Query)]
            public virtual string Q { get; set; }

            [RequestParameter("pageToken", RequestParameterType.Query)]
            public virtual string PageToken { get; set; }

            public override string MethodName => "list";

            public override string HttpMethod => "GET";

            public override string RestPath => "files";

            protected override void InitParameters()
            {
                base.InitParameters();
                AddParameter("q", "query");
                AddParameter("pageToken", "query");
            }
        }

        /// <summary>
        /// POST files with the metadata of the new file.
        /// </summary>
        public class InsertRequest : DriveBaseServiceRequest<File>
        {
            private readonly File _body;

            public InsertRequest(IClientService service, File body)
                : base(service)
            {
                _body = body;
                InitParameters();
            }

            public override string MethodName => "insert";

            public override string HttpMethod => "POST";

            public override string RestPath => "files";

            protected override object GetBody()
            {
                return _body;
            }
        }

        /// <summary>
        /// A resumable upload of a new file's content, run by the client library's
        /// <see cref="ResumableUpload{TRequest, TResponse}"/>.
        /// </summary>
        public class InsertMediaUpload : ResumableUpload<File, File>
        {
            public InsertMediaUpload(IClientService service, File body, Stream stream, string contentType)
                : base(service, "/upload/" + service.BasePath + "files", "POST", stream, contentType)
            {
                Body = body;
            }
        }
    }
}
