using System.Net;
using System.Threading.Tasks;

namespace WPFCommonFiles.Helpers
{
	public class WebRequestConnectionStrategy : IConnectionStrategy
	{
		private readonly string _url;
		/// <summary>
		/// Milliseconds. On .NET Framework this bounds the synchronous GetResponse;
		/// GetResponseAsync does not honour it.
		/// </summary>
		private readonly int _timeout = 3000;

		/// <summary>
		/// Constructor.  url is usually a common, widely available url such as google.com
		/// </summary>
		public WebRequestConnectionStrategy(string url)
		{
			this._url = url;
		}

		/// <summary>
		/// Test to see if successful connection can be made to _url
		/// </summary>
		public bool IsConnectionAvailable()
		{
			// Create sits outside the try, so a malformed url throws to the caller instead of
			// returning false.
			WebRequest webRequest = WebRequest.Create(this._url);
			webRequest.Timeout = _timeout;

			try
			{
				using (WebResponse webResponse = webRequest.GetResponse())
				{
					return true;
				}
			}
			catch (WebException e)
			{
				//if we had a trust error we know the network is live.
				if (e.Status == WebExceptionStatus.TrustFailure) return true;
				// Other statuses, including timeouts and HTTP error codes, return false;
				// exceptions other than WebException propagate.
				return false;
			}
		}

		/// <summary>
		/// Test to see if successful connection can be made to _url
		/// </summary>
		public async Task<bool> IsConnectionAvailableAsync()
		{
			WebRequest webRequest = WebRequest.Create(this._url);
			webRequest.Timeout = _timeout;

			try
			{
				using (WebResponse webResponse = await webRequest.GetResponseAsync())
				{
					webResponse.Close();
					return true;
				}
			}
			catch (WebException e)
			{
				//if we had a trust error we know the network is live.
				if (e.Status == WebExceptionStatus.TrustFailure) return true;
				return false;
			}
		}
	}
}
