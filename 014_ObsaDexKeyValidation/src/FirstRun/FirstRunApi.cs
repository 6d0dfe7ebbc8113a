/*
 * Sends first-run notifications to the key validation service. Each public method joins its
 * resource path onto the base URI from the IUrlProvider. CallFirstRunMethod serializes the request
 * to JSON, sending an empty body when the request is null, and posts it through SecuredJsonRequest
 * with the stored public and secret keys. It then maps the reply's Success flag to Success or
 * Error. Exceptions from the request are not caught here and reach the caller.
 */
using System;
using ObsaDex.KeyValidation.Validation;
using ObsaDex.KeyValidation.SystemApis;
using Codeplex.Data;

namespace ObsaDex.KeyValidation.FirstRun
{
	/// <summary>
	/// Provides the means to utilize the ObsaDex Key Validation service's first run APIs.
	/// </summary>
	internal class FirstRunApi
	{
		private const string RESOURCE = "/v/1/activation/FirstRunWithKey";
		private const string FIRST_RUN_NO_KEY_RESOURCE = "/v/1/activation/FirstRunWithoutKey";

		private readonly IUrlProvider _urlProvider;
		private readonly string _apiPublicKey;
		private readonly string _apiSecretKey;

		public FirstRunApi(IUrlProvider urlProvider, string apiPublicKey, string apiSecretKey)
		{
			_urlProvider = urlProvider;
			_apiPublicKey = apiPublicKey;
			_apiSecretKey = apiSecretKey;
		}

		public FirstRunResult SendFirstRunWithKey(FirstRunRequest request)
		{
			// The leading slash in the resource path makes it replace any path on the server URI
			// rather than append to it.
			return CallFirstRunMethod(request, new Uri(_urlProvider.GetServerUri(), new Uri(RESOURCE, UriKind.Relative)));
		}

		public FirstRunResult SendFirstRunWithoutKey(FirstRunRequest request)
		{
			return CallFirstRunMethod(request, new Uri(_urlProvider.GetServerUri(), new Uri(FIRST_RUN_NO_KEY_RESOURCE, UriKind.Relative)));
		}

		private FirstRunResult CallFirstRunMethod(FirstRunRequest request, Uri url)
		{
			string firstRunRequestSerialized = String.Empty;
			if (request != null)
			{
				firstRunRequestSerialized = DynamicJson.Serialize(request);
			}

			var jsonRequest = new SecuredJsonRequest(url);
			dynamic successDynamic = jsonRequest.DoPost(firstRunRequestSerialized, _apiPublicKey, _apiSecretKey);

			if (successDynamic.Success)
			{
				return FirstRunResult.Success;
			}

			return FirstRunResult.Error;
		}
	}
}
