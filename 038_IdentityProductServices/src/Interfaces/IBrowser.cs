/*
 * Lets the services open an address in a new browser window.
 */
using System;

namespace Identity.Product.Services.Interfaces
{
    public interface IBrowser
    {
        void OpenNewWindow(Uri uri);
    }
}
