using System;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace ObsaDex.KeyValidation.Validation
{
	/// <summary>
	/// Sorts the exception that ended a key validation call into an ErrorResult.
	/// </summary>
	public static class WebErrorParser
	{
		/// <summary>
		/// Any answer from the server with an error status is a ServerError, except 407, which is
		/// the proxy's. A failed TLS handshake is a PossibleProxyError, since proxies that inspect
		/// traffic are its usual cause. Anything not recognised is an UnexpectedError.
		/// </summary>
		public static ErrorResult ParseResult(object sender, ExceptionEventArgs args)
		{
			var exception = args?.Exception;
			if (exception == null)
			{
				return ErrorResult.ResultNotSet;
			}

			if (exception is TimeoutException || exception is TaskCanceledException)
			{
				return ErrorResult.TimeoutError;
			}

			var httpException = exception as HttpRequestException;
			if (httpException == null)
			{
				return ErrorResult.UnexpectedError;
			}

			if (httpException.StatusCode == HttpStatusCode.ProxyAuthenticationRequired)
			{
				return ErrorResult.ProxyError;
			}

			if (httpException.StatusCode != null)
			{
				return ErrorResult.ServerError;
			}

			switch (httpException.HttpRequestError)
			{
				case HttpRequestError.ProxyTunnelError:
					return ErrorResult.ProxyError;
				case HttpRequestError.SecureConnectionError:
					return ErrorResult.PossibleProxyError;
				case HttpRequestError.NameResolutionError:
				case HttpRequestError.ConnectionError:
					return ErrorResult.InternetConnectionError;
				default:
					return ErrorResult.UnexpectedError;
			}
		}
	}
}
