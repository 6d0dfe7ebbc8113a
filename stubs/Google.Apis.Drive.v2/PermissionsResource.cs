// Stand-in for the Google Drive v2 client library: the permissions of a file.
using Google.Apis.Drive.v2.Data;
using Google.Apis.Services;
using Google.Apis.Util;

namespace Google.Apis.Drive.v2
{
    /// <summary>
    /// Lists and grants permissions on a file.
    /// </summary>
    public class PermissionsResource
    {
        private readonly IClientService _service;

        public PermissionsResource(IClientService service)
        {
            _service = service;
        }

        public ListRequest List(string fileId)
        {
            return new ListRequest(_service, fileId);
        }

        public InsertRequest Insert(Permission body, string fileId)
        {
            return new InsertRequest(_service, body, fileId);
        }

        /// <summary>
        /// GET files/{fileId}/permissions.
        /// </summary>
        public class ListRequest : DriveBaseServiceRequest<PermissionList>
        {
            public ListRequest(IClientService service, string fileId)
                : base(service)
            {
                FileId = fileId;
                InitParameters();
            }

            [RequestParameter("fileId", RequestParameterType.Path)]
            public virtual string FileId { get; private set; }

            public override string MethodName => "list";

            public override string HttpMethod => "GET";

            public override string RestPath => "files/{fileId}/permissions";

            protected override void InitParameters()
            {
                base.InitParameters();
                AddParameter("fileId", "path");
            }
        }

        /// <summary>
        /// POST files/{fileId}/permissions with the permission to grant.
        /// </summary>
        public class InsertRequest : DriveBaseServiceRequest<Permission>
        {
            private readonly Permission _body;

            /// <summary>
            /// The library's InsertRequest also takes optional parameters, such as
            /// SendNotificationEmails, but this stub takes none; only the file ID goes into the
            /// path.
            /// </summary>
            public InsertRequest(IClientService service, Permission body, string fileId)
                : base(service)
            {
                _body = body;
                FileId = fileId;
                InitParameters();
            }

            [RequestParameter("fileId", RequestParameterType.Path)]
            public virtual string FileId { get; private set; }

            public override string MethodName => "insert";

            public override string HttpMethod => "POST";

            public override string RestPath => "files/{fileId}/permissions";

            protected override object GetBody()
            {
                return _body;
            }

            protected override void InitParameters()
            {
                base.InitParameters();
                AddParameter("fileId", "path");
            }
        }
    }
}
