// Stand-in for the Google Drive v2 client library: the account information of the drive.
using Google.Apis.Drive.v2.Data;
using Google.Apis.Services;

namespace Google.Apis.Drive.v2
{
    /// <summary>
    /// Reads the signed-in user's name and storage quota.
    /// </summary>
    public class AboutResource
    {
        private readonly IClientService _service;

        public AboutResource(IClientService service)
        {
            _service = service;
        }

        public GetRequest Get()
        {
            return new GetRequest(_service);
        }

        /// <summary>
        /// GET about.
        /// </summary>
        public class GetRequest : DriveBaseServiceRequest<About>
        {
            public GetRequest(IClientService service)
                : base(service)
            {
                InitParameters();
            }

            public override string MethodName => "get";

            public override string HttpMethod => "GET";

            public override string RestPath => "about";
        }
    }
}
