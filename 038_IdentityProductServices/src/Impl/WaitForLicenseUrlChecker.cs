/*
 * Reports whether a URL's query carries CheckForLicense with a true value.
 */
using System;
using System.Collections.Specialized;
using System.Web;

namespace Identity.Product.Services.Impl
{
    internal static class WaitForLicenseUrlChecker
    {
        private const string _waitForLicenseParamName = "CheckForLicense";

        public static bool UrlContainsWaitForLicenseParam(string url)
        {
            try
            {
                var uri = new Uri(url);

                NameValueCollection query = HttpUtility.ParseQueryString(uri.Query);
                string waitForLicense = query[_waitForLicenseParamName];
                // Convert.ToBoolean accepts only true or false, ignoring case; other text, a
                // relative or malformed URL, or a null URL throws and is caught as false.
                return string.IsNullOrEmpty(waitForLicense) ? false : Convert.ToBoolean(waitForLicense);
            }
            catch
            {
                return false;
            }
        }
    }
}
