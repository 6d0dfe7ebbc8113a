/*
 * Serves the account engine's calls to the account servers. Token calls build a fresh
 * TokenExchange from Config() and the factory's HTTP client, while profile service calls go
 * through SendAsync, which adds the bearer token and throws on any non-success status. Every
 * server address passes through Pointed before use. Secrets held as SecureCredential become plain
 * strings through Plain only when a request is built, and a refreshed token is copied into the
 * profile's existing token.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading.Tasks;
using Identity.Product.Services.Impl.ServerUri;
using Identity.Product.Services.Interfaces;
using Identity.Product.Services.Model;
using Newtonsoft.Json;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;
using Routines.Utils;

namespace Identity.Product.Services.Impl.ServerAccess;

/// <summary>
/// The account servers of the environment in Settings.Server: tokens from the sign-in server's
/// token endpoint (PKCE code exchange and refresh), the user and surveys from the profile service.
/// The user environment variable named by ServerSetting, when set, points every one of them at
/// another host (scheme, host and port), e.g. a local server.
/// </summary>
internal sealed class ObsaDexServer : IServerAccess
{
	/// <summary>
	/// Its value is a URI whose scheme, host and port replace those of each server address; the
	/// path of the value is not used.
	/// </summary>
	public const string ServerSetting = "ObsaDexIdentityServer";

	private readonly OAuth2Credentials _credentials;
	private readonly JwtToModelTokenConverter _tokenConverter;
	private readonly IHttpClientFactory _httpClientFactory;

	public ObsaDexServer(OAuth2Credentials credentials, JwtToModelTokenConverter tokenConverter, IHttpClientFactory httpClientFactory)
	{
		// Only the credentials are checked here; Config reads them again for every token request.
		_credentials = credentials ?? throw new ArgumentNullException(nameof(credentials));
		_tokenConverter = tokenConverter;
		_httpClientFactory = httpClientFactory;
	}

	public bool Available()
	{
		// Reports only whether some network interface is up, not whether the servers answer.
		return NetworkInterface.GetIsNetworkAvailable();
	}

	public async Task<Token> RetrieveAccessTokenAsync(string authorizationCode, Uri redirectUri, string codeVerifier)
	{
		var exchange = new TokenExchange(Config(), _httpClientFactory.GetHttpClient());
		var token = await exchange.ExchangeCodeAsync(authorizationCode, redirectUri, codeVerifier).ConfigureAwait(false);
		return _tokenConverter.Convert(token);
	}

	public void GetAccessToken(UserProfile profile)
	{
		// A profile whose token cannot be refreshed keeps its current token, and nothing is sent.
		if (!profile.RefreshableToken)
		{
			return;
		}

		var exchange = new TokenExchange(Config(), _httpClientFactory.GetHttpClient());
		// Blocks the calling thread until the refresh finishes; GetResult rethrows the refresh's
		// own exception rather than an AggregateException.
		var token = exchange.RefreshAsync(Plain(profile.Token.RefreshToken)).GetAwaiter().GetResult();
		// The converted token is copied into profile.Token, so the profile keeps the same Token
		// instance.
		profile.Token.Copy(_tokenConverter.Convert(token));
	}

	public async Task<User> GetUserDataAsync(UserProfile profile)
	{
		var body = await SendAsync(HttpMethod.Get, profile, string.Empty, null).ConfigureAwait(false);
		// A null or empty body deserializes to null, which becomes an empty User.
		return JsonConvert.DeserializeObject<User>(body) ?? new User();
	}

	public async Task<Survey> GetSurveyAsync(ProductData product, UserProfile profile)
	{
		// SurveysWanted ["a","b"] gives "/surveys?names=a%2Cb", because the joining comma is
		// escaped along with the names.
		var body = await SendAsync(HttpMethod.Get, profile, "/surveys?names=" + Uri.EscapeDataString(string.Join(",", product.SurveysWanted)), null).ConfigureAwait(false);
		return JsonConvert.DeserializeObject<Survey>(body) ?? new Survey();
	}

	public async Task<bool> SendSurveyAsync(ProductData product, UserProfile profile)
	{
		await SendAsync(HttpMethod.Post, profile, "/surveys", new { product = product.Name, survey = profile.Survey }).ConfigureAwait(false);
		// True is returned whenever SendAsync does not throw; the response body is not read.
		return true;
	}

	public async Task<bool> SendEmailAsync(ProductData product, UserProfile profile)
	{
		await SendAsync(HttpMethod.Post, profile, "/emails", new { product = product.Name, version = product.Version }).ConfigureAwait(false);
		return true;
	}

	public Token GetDebugEnvironmentToken(string environmentVariable)
	{
		// Reads only the user-level variable, unlike Pointed, which reads the process environment;
		// an unset or empty value gives a blank Token.
		var jwt = Environment.GetEnvironmentVariable(environmentVariable, EnvironmentVariableTarget.User);
		return string.IsNullOrEmpty(jwt) ? new Token() : _tokenConverter.Convert(jwt);
	}

	/// <summary>
	/// A request to the profile service for the signed-in user, with the access token; a failure
	/// throws.
	/// </summary>
	private async Task<string> SendAsync(HttpMethod method, UserProfile profile, string path, object content)
	{
		var uri = new Uri(Pointed(MyAccount.Instance.GetServerUriFromSettings()), "api/v1/users/" + Uri.EscapeDataString(profile.Token.ObsaDexId ?? string.Empty) + path);
		using var request = new HttpRequestMessage(method, uri);
		request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", Plain(profile.Token.AccessToken));
		if (content != null)
		{
			request.Content = new StringContent(JsonConvert.SerializeObject(content), Encoding.UTF8, "application/json");
		}

		using var response = await _httpClientFactory.GetHttpClient().SendAsync(request).ConfigureAwait(false);
		// The body is read before the status check so that the exception message can carry it.
		var body = await response.Content.ReadAsStringAsync().ConfigureAwait(false);
		if (!response.IsSuccessStatusCode)
		{
			// The status code is attached so that callers can tell HTTP failures apart by code.
			throw new UnexpectedServerResponseException($"{method} {uri.AbsolutePath} failed: {response.StatusCode} {body}") { StatusCode = response.StatusCode };
		}

		return body;
	}

	private OAuthClientConfig Config()
	{
		// Built anew for each exchange, so a changed override variable or server setting applies
		// to the next token call.
		return new OAuthClientConfig
		{
			TokenEndpoint = Pointed(Signin.Instance.GetServerUriFromSettings()),
			ClientId = _credentials.ClientIdentifier,
			ClientSecret = _credentials.ClientSecretKey,
			Scopes = _credentials.Scopes,
		};
	}

	private static Uri Pointed(Uri serverUri)
	{
		var server = Environment.GetEnvironmentVariable(ServerSetting);
		if (string.IsNullOrEmpty(server))
		{
			return serverUri;
		}

		var host = new Uri(server);
		return new UriBuilder(serverUri) { Scheme = host.Scheme, Host = host.Host, Port = host.Port }.Uri;
	}

	internal static string Plain(SecureCredential credential)
	{
		// A null credential, or a null decrypted array, gives an empty string.
		var chars = credential?.GetDecryptedCredential();
		if (chars == null)
		{
			return string.Empty;
		}

		var plain = new string(chars);
		// The decrypted char array is handed back to be cleared once its contents are copied into
		// the string.
		SecureCredential.ClearDecryptedCredential(chars);
		return plain;
	}

	/// <summary>
	/// The token endpoint's two grants: the authorization code with its PKCE verifier, and the
	/// refresh token.
	/// </summary>
	private sealed class TokenExchange : AbstractTokenProvider
	{
		public TokenExchange(OAuthClientConfig config, HttpClient httpClient) : base(config, httpClient)
		{
		}

		public Task<ObsaDexAccessToken> ExchangeCodeAsync(string code, Uri redirectUri, string codeVerifier)
		{
			// Under OAuth the redirect URI must match the one used in the authorization request;
			// its AbsoluteUri is what is sent.
			return SubmitTokenRequestInternalAsync(new TokenRequest
			{
				ClientId = ClientId,
				GrantType = "authorization_code",
				Scopes = Scopes,
				RedirectUrl = redirectUri.AbsoluteUri,
				Code = code,
				CodeVerifier = codeVerifier,
			});
		}

		public async Task<ObsaDexAccessToken> RefreshAsync(string refreshToken)
		{
			var token = await SubmitTokenRequestInternalAsync(new TokenRequest
			{
				ClientId = ClientId,
				GrantType = "refresh_token",
				RefreshToken = refreshToken,
			}).ConfigureAwait(false);
			// A server that does not rotate refresh tokens sends none back; the old one stays valid.
			token.RefreshToken ??= refreshToken;
			return token;
		}

		/// <summary>
		/// This exchange serves only its two explicit grants, so the base class's own token fetch
		/// and cache key throw if they are ever reached.
		/// </summary>
		protected override Task<ObsaDexAccessToken> GetObsaDexAccessTokenAsync() => throw new NotSupportedException();

		public override string GetCacheKey(string suffix) => throw new NotSupportedException();
	}
}
