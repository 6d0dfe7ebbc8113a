/*
 * Copies an OAuth provider access token into the service's own Token model, wrapping the access
 * and refresh tokens in SecureCredential objects made from char arrays; a null token yields an
 * empty Token instead of null.
 */
using System;
using Routines.Utils;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;

namespace Identity.Product.Services.Impl;

internal static class TokenConverter
{
	internal static Identity.Product.Services.Model.Token Convert(ObsaDexAccessToken token)
	{
		if (token == null)
		{
			return new Identity.Product.Services.Model.Token();
		}
		// IsActivated stays false when the text is null or anything other than true or false,
		// ignoring case.
		bool.TryParse(((ObsaDexPublicClientSafeAccessToken)token).IsActivated, out var result);
		return new Identity.Product.Services.Model.Token
		{
			AccessToken = ToSecureCredential(((ObsaDexPublicClientSafeAccessToken)token).AccessToken),
			RefreshToken = ToSecureCredential(((ObsaDexAccessToken)token).RefreshToken),
			CreationTime = ((ObsaDexPublicClientSafeAccessToken)token).CreationTime,
			ExpiresIn = ((ObsaDexPublicClientSafeAccessToken)token).ExpiresIn,
			Scope = ((ObsaDexPublicClientSafeAccessToken)token).Scope,
			TokenType = ((ObsaDexPublicClientSafeAccessToken)token).TokenType,
			ObsaDexId = ((ObsaDexPublicClientSafeAccessToken)token).ObsadexId,
			IsActivated = result
		};
	}

	private static SecureCredential ToSecureCredential(string token)
	{
		// Blank or whitespace tokens become null rather than an empty credential.
		if (string.IsNullOrWhiteSpace(token))
		{
			return null;
		}
		return new SecureCredential(token.ToCharArray());
	}
}
