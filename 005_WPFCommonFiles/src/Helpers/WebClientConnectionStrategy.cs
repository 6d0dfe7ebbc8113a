using System.IO;
using System.Net;
using System.Threading.Tasks;

namespace WPFCommonFiles.Helpers
{
	/// <summary>
	/// Uses WebClient to test internet connectivity.
	/// </summary>
	public class WebClientConnectionStrategy : IConnectionStrategy
	{
		private readonly string _url;

		/// <summary>
		/// Constructor.
		/// </summary>
		public WebClientConnectionStrategy(string url)
		{
			this._url = url;
		}

		/// <summary>
		/// Test to see if successful connection can be made to _url
		/// </summary>
		public bool IsConnectionAvailable()
		{
			try
			{
				using (WebClient client = new WebClient())
				{
					// Opening the stream is enough to prove the address answered; the body is
					// never read, and disposing closes the connection.
					using (Stream stream = client.OpenRead(this._url))
					{
						return true;
					}
				}
			}
			catch
			{
				// Any exception, including a null or malformed url, counts as no connection.
				return false;
			}
		}

		/// <summary>
		/// Test to see if successful connection can be made to _url
		/// </summary>
		public async Task<bool> IsConnectionAvailableAsync()
		{
			try
			{
				using (WebClient webClient = new WebClient())
				{
					// ConfigureAwait(false) lets the check finish without returning to the
					// caller's WPF UI thread.
					using (Stream stream = await webClient.OpenReadTaskAsync(_url).ConfigureAwait(false))
					{
						return true;
					}
				}
			}
			catch
			{
				return false;
			}
		}
	}
}
