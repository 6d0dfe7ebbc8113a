using System;
using System.Collections.Specialized;
using System.Linq;
using System.Web;
using Downloads.Protocol;

namespace WPFCommonFiles.Protocol
{
	public static class ProtocolParser
	{
		/// <summary>
		/// Determines if a protocol uses the expected scheme. 
		/// </summary>
		public static bool IsProtocolForScheme(string protocol, string scheme)
		{
			if (string.IsNullOrWhiteSpace(protocol) || string.IsNullOrWhiteSpace(scheme))
				return false;

			try
			{
				var uri = new Uri(protocol);
				return string.Equals(uri.Scheme, scheme, StringComparison.OrdinalIgnoreCase);
			}
			catch (UriFormatException)
			{
				return false;
			}
		}

		/// <summary>
		/// Determines if the protocol path is a match for the expected identifier. 
		/// </summary>
		public static bool IsProtocolForPath(string protocol, string pathIdentifier)
		{
			if (string.IsNullOrWhiteSpace(protocol) ||
				string.IsNullOrWhiteSpace(pathIdentifier))
				return false;

			try
			{
				var uri = new Uri(protocol);
				return string.Equals(uri.AbsolutePath.Trim('/'), pathIdentifier, StringComparison.OrdinalIgnoreCase);
			}
			catch (UriFormatException)
			{
				return false;
			}
		}

		/// <summary>
		/// Determines if a protocol uses one of the expected versions. 
		/// </summary>
		public static bool IsCompatibleProtocolVersion(string protocol, params string[] compatibleVersions)
		{
			if (string.IsNullOrWhiteSpace(protocol) || compatibleVersions == null)
				return false;

			try
			{
				var uri = new Uri(protocol);
				return compatibleVersions.Contains(uri.Host);
			}
			catch (UriFormatException)
			{
				return false;
			}
		}

		/// <summary>
		/// Parses a protocol and returns the query data in a NameValueCollection.
		/// 
		/// Throws an InvalidProtocolException on any failures during the parse.
		/// </summary>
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
