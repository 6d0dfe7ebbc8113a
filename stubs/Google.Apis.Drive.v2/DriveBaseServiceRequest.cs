// Stand-in for the Google Drive v2 client library: the base of the Drive requests.
using Google.Apis.Discovery;
using Google.Apis.Requests;
using Google.Apis.Services;
using Google.Apis.Util;

namespace Google.Apis.Drive.v2
{
    /// <summary>
    /// A Drive request, run by the client library's <see cref="ClientServiceRequest{TResponse}"/>.
    /// </summary>
    public abstract class DriveBaseServiceRequest<TResponse> : ClientServiceRequest<TResponse>
    {
        protected DriveBaseServiceRequest(IClientService service)
            : base(service)
        {
        }

        /// <summary>
        /// The fields to return, e.g. "items(id,title)"; the local service returns them all.
        /// </summary>
        [RequestParameter("fields", RequestParameterType.Query)]
        public virtual string Fields { get; set; }

        protected override void InitParameters()
        {
            base.InitParameters();
            AddParameter("fields", "query");
        }

        /// <summary>
        /// Declares an optional parameter of this request.
        /// </summary>
        protected void AddParameter(string name, string type)
        {
            RequestParameters.Add(name, new Parameter { Name = name, IsRequired = type == "path", ParameterType = type });
        }
    }
}
