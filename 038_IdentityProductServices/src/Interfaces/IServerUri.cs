using System;

namespace Identity.Product.Services.Interfaces
{
    /// <summary>
    /// Maps each server environment to the address of one service.
    /// </summary>
    public interface IServerUri
    {
        Uri GetUri(AccountController.ServerEnum server);

        Uri GetServerUriFromSettings();
    }
}
