using System;
using System.IO;
using System.Net.Http;
using System.Security.Cryptography;
using System.Text;
using Codeplex.Data;

namespace ObsaDex.KeyValidation.Validation
{
	/// <summary>
	/// Posts JSON to a key validation service, signed with the caller's API keys, and returns the
	/// answer as a dynamic JSON object.
	/// </summary>
	public class SecuredJsonRequest
	{
		private const string HEADER_API_KEY = "X-Api-Key";
		private const string HEADER_SIGNATURE = "X-Api-Signature";
		private const string CONTENT_TYPE = "application/json";

		private static readonly HttpClient _httpClient = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		private readonly Uri _url;

		public SecuredJsonRequest(Uri url)
		{
			_url = url;
		}

		/// <summary>
		/// The public key goes in a header beside an HMAC-SHA256 of the body keyed with the secret
		/// key, so the secret itself is never sent. A status other than 2xx throws
		/// HttpRequestException carrying the status code.
		/// </summary>
		public dynamic DoPost(string body, string apiPublicKey, string apiSecretKey)
		{
			using (var request = new HttpRequestMessage(HttpMethod.Post, _url))
			{
				request.Content = new StringContent(body, Encoding.UTF8, CONTENT_TYPE);
				request.Headers.Add(HEADER_API_KEY, apiPublicKey);
				request.Headers.Add(HEADER_SIGNATURE, Sign(body, apiSecretKey));

				using (var response = _httpClient.Send(request))
				{
					response.EnsureSuccessStatusCode();
					using (var reader = new StreamReader(response.Content.ReadAsStream()))
					{
						return DynamicJson.Parse(reader.ReadToEnd());
					}
				}
			}
		}

		private static string Sign(string body, string apiSecretKey)
		{
			using (var hmac = new HMACSHA256(Encoding.UTF8.GetBytes(apiSecretKey)))
			{
				return Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes(body)));
			}
		}
	}
}
