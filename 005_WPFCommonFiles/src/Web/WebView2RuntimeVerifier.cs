/*
 * Reports whether the WebView2 runtime can be found by asking CoreWebView2Environment for the
 * available browser version. It maps the exceptions that call throws to result codes, and any
 * other exception propagates to the caller.
 */
using Microsoft.Web.WebView2.Core;
using System;
using System.Diagnostics.CodeAnalysis;

#nullable enable

namespace WPFCommonFiles.Web
{
    [ExcludeFromCodeCoverage]
    public class WebView2RuntimeVerifier : IWebView2RuntimeVerifier
    {
        public WebView2RuntimeVerifierResult IsWebView2RuntimeInstalled()
        {
            try
            {
                // The returned version string is discarded, because only whether the call throws
                // matters.
                CoreWebView2Environment.GetAvailableBrowserVersionString();
                return WebView2RuntimeVerifierResult.Success;
            }
            catch (WebView2RuntimeNotFoundException)
            {
                return WebView2RuntimeVerifierResult.ErrorRuntimeNotFound;
            }
            catch (BadImageFormatException)
            {
                // A BadImageFormatException, raised when loading a binary of the wrong
                // architecture, maps to this result.
                return WebView2RuntimeVerifierResult.ErrorTriedToLoad32BitRuntime;
            }
        }
    }
}
