/*
 * Authenticated GET on v1/info that reports server identity and capabilities. The values are read
 * fresh from the singleton IServerInfoProvider on each request, so values changed through
 * SetFriendlyName or SetMaxImageDimension appear in the next response.
 */
using Microsoft.AspNetCore.Mvc;

namespace ObsaDex.MobileConnect.HttpServer.Controllers
{
    [HttpAuthFilter]
    [ApiController]
    [Route("v1/info")]
    public class InfoController : ControllerBase
    {
        private readonly IServerInfoProvider _serverInfoProvider;

        public InfoController(IServerInfoProvider serverInfoProvider)
        {
            _serverInfoProvider = serverInfoProvider;
        }

        [HttpGet]
        public ActionResult<ServerInfoResponseModel> Get()
        {
            // Property names are serialised as declared, since HttpConnectServer sets the JSON
            // naming policy to null.
            var serverInfoResponseModel = new ServerInfoResponseModel
            {
                HostName = _serverInfoProvider.GetHostName(),
                ServiceId = _serverInfoProvider.GetServiceId(),
                FriendlyName = _serverInfoProvider.FriendlyName,
                SupportedApplications = _serverInfoProvider.GetSupportedApplications(),
                MaximumImageDimension = _serverInfoProvider.MaxImageDimension,
                Platform = _serverInfoProvider.GetPlatform()
            };
            
            return Ok(serverInfoResponseModel);
        }
    }
}
