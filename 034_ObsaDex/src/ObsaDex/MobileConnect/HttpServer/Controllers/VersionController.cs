/*
 * Unauthenticated GET on version, reachable without signature or QR code headers, returning the
 * current and minimum versions reported by the singleton IVersionProvider.
 */
using Microsoft.AspNetCore.Mvc;

namespace ObsaDex.MobileConnect.HttpServer.Controllers
{
    [ApiController]
    [Route("version")]
    public class VersionController : ControllerBase
    {
        private readonly IVersionProvider _versionProvider;

        public VersionController(IVersionProvider versionProvider)
        {
            _versionProvider = versionProvider;
        }
        
        [HttpGet]
        public ActionResult<VersionResponseModel> Get()
        {
            var versionResponseModel = new VersionResponseModel
            {
                Current = _versionProvider.GetCurrent(),
                Minimum = _versionProvider.GetMinimum()
            };
            
            return Ok(versionResponseModel);
        }
    }
}
