using System;
using System.Diagnostics;
using Identity.Product.Services.Interfaces;

namespace Identity.Product.Services.Impl
{
    /// <summary>
    /// Opens pages in the user's default browser.
    /// </summary>
    internal sealed class Browser : IBrowser
    {
        public void OpenNewWindow(Uri uri)
        {
            Process.Start(new ProcessStartInfo(uri.AbsoluteUri) { UseShellExecute = true });
        }
    }
}
