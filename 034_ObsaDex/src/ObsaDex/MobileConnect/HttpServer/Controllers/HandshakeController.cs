/*
 * Authenticated POST to v1/handshake that only notifies the shared server event listener, which
 * HttpConnectServer turns into its CodeScanned event, then replies 204 with no body.
 */
using Microsoft.AspNetCore.Mvc;

namespace ObsaDex.MobileConnect.HttpServer.Controllers;

[HttpAuthFilter]
[ApiController]
[Route("v1/handshake")]
public class HandshakeController: ControllerBase
{
    private readonly IServerEventListener _serverEventListener;
    
    public HandshakeController(IServerEventListener serverEventListener)
    {
        _serverEventListener = serverEventListener;
    }
    
    
    [HttpPost]
    public IActionResult Post()
    {
        _serverEventListener.UserScannedCode();
        //https://httpstatuses.com/204 HTTP Status 204 - No Content
        //No Response Body necessary
        return NoContent();
    }
}
