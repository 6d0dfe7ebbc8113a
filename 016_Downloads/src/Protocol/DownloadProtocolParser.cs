/*
 * Reads URI-style protocol strings: one method checks the scheme without throwing, the other
 * extracts query parameters and turns any failure into InvalidProtocolException.
 */
using System;
using System.Collections.Specialized;
using System.Web;

namespace Downloads.Protocol
{
  public static class DownloadProtocolParser
  {
    public static bool IsProtocolForScheme(string protocol, string scheme)
    {
      try
      {
        var uri = new Uri(protocol);
        return string.Equals(uri.Scheme, scheme, StringComparison.OrdinalIgnoreCase);

      }
      catch (UriFormatException)
      {
        // Malformed input means no match rather than an error.
        return false;
      }
    }

    public static NameValueCollection Parse(string protocol)
    {
      try
      {
        var uri = new Uri(protocol);
        return HttpUtility.ParseQueryString(uri.Query);
      }
      catch
      {
        throw new InvalidProtocolException();
      }
    }
  }
}
