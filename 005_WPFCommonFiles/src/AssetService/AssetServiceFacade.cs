/*
 * Sends HTTP requests to the asset service and the entitlements service through one HttpClient
 * that the facade creates and disposes itself. Each service's base URL comes from a map keyed by
 * the current server environment, with the live endpoint as the fallback. Authorized GETs carry a
 * bearer header built from a SecureCredential, and every response except the download-URL lookup
 * is reported to the asset service gate before Newtonsoft.Json reads it. With offline simulation
 * on, each request method throws HttpRequestException instead of sending. Search and category
 * lookups log failures and return null, while the entitlement and download-URL calls let
 * exceptions reach their caller.
 */
using Newtonsoft.Json;
using Routines.Utils;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using InteropDependencies.AssetService;
using InteropDependencies.DevStageLive;
using NeverTranslateNS;
using WPFCommonFiles.AssetService.Data;
using WPFCommonFiles.DataTypes;
using SharedManagedTypes.Logging;
using IServerEnvironmentManager = WPFCommonFiles.EnvironmentTargeting.IServerEnvironmentManager;
using ServerEnvironment = InteropDependencies.DevStageLive.ServerEnvironment;



namespace WPFCommonFiles.AssetService
{
    public class AssetServiceFacade : IAssetService, IDisposable
    {
        private readonly IServerEnvironmentManager _serverEnvironmentManager;
        private readonly IErrorLogger _errorLogger;
        private readonly IAssetServiceGate _assetServiceGate;
        private readonly ISimulateOffline _simulateOffline;
        private readonly HttpClient _httpClient;

        public AssetServiceFacade(IServerEnvironmentManager serverEnvironmentManager, IErrorLogger errorLogger, IAssetServiceGate assetServiceGate, ISimulateOffline simulateOffline)
        {
            _serverEnvironmentManager = serverEnvironmentManager ?? throw new ArgumentNullException(nameof(serverEnvironmentManager));
            _errorLogger = errorLogger ?? throw new ArgumentNullException(nameof(errorLogger));
            _assetServiceGate = assetServiceGate ?? throw new ArgumentNullException(nameof(assetServiceGate));
            _simulateOffline = simulateOffline ?? throw new ArgumentNullException(nameof(simulateOffline));
            // The facade owns this client, which it creates itself rather than receiving through
            // the constructor, and Dispose(bool) releases it.
            _httpClient = new HttpClient();
        }

        public Uri GetAssetServiceAPIBaseUrl()
        {
            ServerEnvironment environment = _serverEnvironmentManager.ServerEnvironment;

            var serverMap = AssetServiceServerLinks.AssetServiceAPILinks;

            // An environment with no entry in the map falls back to the live endpoint instead of
            // failing on the lookup.
            Uri assetServiceEndpoint = AssetServiceServerLinks.AssetServiceAPILive;
            if (serverMap.ContainsKey(environment))
            {
                assetServiceEndpoint = serverMap[environment];
            }

            return assetServiceEndpoint;
        }

        private HttpRequestMessage CreateHttpRequestMessage(Uri url, SecureCredential token, string userAgent)
        {
            var request = new HttpRequestMessage(HttpMethod.Get, url);
            // The header value is built as its own string, so the decrypted array can be cleared
            // straight away without changing the request.
            char[]? decryptedCredential = token.GetDecryptedCredential();
            request.Headers.Authorization = new AuthenticationHeaderValue("Bearer", new string(decryptedCredential));
            SecureCredential.ClearDecryptedCredential(decryptedCredential);

            request.Headers.Accept.Add(MediaTypeWithQualityHeaderValue.Parse("application/json"));
            // ParseAdd throws a FormatException if the user agent is not valid header syntax, and
            // that exception reaches whoever called the request method.
            request.Headers.UserAgent.ParseAdd(userAgent);

            return request;
        }

        public async Task<EntitlementsResult?> GetEntitlementsAsync(SecureCredential accessToken)
        {
            var serverMap = EntitlementAPIParameters.EntitlementsServiceAPILinks;
            Uri entitlementsEndpoint = EntitlementAPIParameters.EntitlementAPILive;
            // This is the same fallback to live as for the asset base URL, but it uses the
            // entitlements map.
            if (serverMap.ContainsKey(_serverEnvironmentManager.ServerEnvironment))
            {
                entitlementsEndpoint = serverMap[_serverEnvironmentManager.ServerEnvironment];
            }

            var entitlementsPath = NeverTranslateClass.NeverTranslate("/api/v1/Entitlements/me"); 
            var url = new Uri(entitlementsEndpoint, entitlementsPath);

            // The offline check throws instead of returning null. Callers must treat it like a
            // real network failure or a non-success status from EnsureSuccessStatusCode.
            if (_simulateOffline.PretendOffline)
                throw new HttpRequestException();

            using var request = CreateHttpRequestMessage(url, accessToken, "Camtasia Editor 2027");
            using (HttpResponseMessage response = await _httpClient.SendAsync(request))
            {
                response.EnsureSuccessStatusCode();

                var responseContent = await response.Content.ReadAsStringAsync();
                // The GET has no body, so an empty string is passed as the request data in the
                // report.
                _assetServiceGate.ReportAssetNetworkQuery(url, string.Empty, responseContent);

                // The result can be null, for example when the body is the JSON literal null.
                EntitlementsResult? result = JsonConvert.DeserializeObject<EntitlementsResult>(responseContent);
                return result;
            }
        }

        public async Task<SearchResult?> SearchAssetsAsync(Filter filter)
        {
            var baseUrl = GetAssetServiceAPIBaseUrl();

            // The JSON is built outside the try, so a failure inside GetJson reaches the caller
            // unlogged. The content below is disposed when the method returns.
            var jsonData = filter.GetJson();

            using var content = new StringContent(jsonData, Encoding.UTF8, NeverTranslateClass.NeverTranslate("application/json")); 
            try
            {
                var url = new Uri(baseUrl, NeverTranslateClass.NeverTranslate("/api/v1/assets/search")); 
                
                if (_simulateOffline.PretendOffline)
                    throw new HttpRequestException();

                using (HttpResponseMessage response = await _httpClient.PostAsync(url, content))
                {
                    response.EnsureSuccessStatusCode();

                    var responseContent = await response.Content.ReadAsStringAsync();
                    _assetServiceGate.ReportAssetNetworkQuery(url, jsonData, responseContent);

                    // Every error Json.NET meets is marked handled, so members it cannot read are
                    // skipped and deserializing carries on. A partly malformed response can
                    // therefore still give a partly filled SearchResult.
                    var settings = new JsonSerializerSettings
                    {
                        Error = (obj, args) =>
                        {
                            args.ErrorContext.Handled = true;
                        }
                    };
                    return JsonConvert.DeserializeObject<SearchResult>(responseContent, settings);
                }
            }
            catch (Exception ex)
            {
                // Any failure, including the simulated offline exception, is logged together with
                // the filter's text and turned into a null result.
                _errorLogger.LogException(ex);
                _errorLogger.LogError(NeverTranslateClass.NeverTranslate($"Search failed for filter: {filter}"));
            }

            return null;
        }

        public async Task<Uri> GetDownloadUrlAsync(Uri url, SecureCredential accessToken, string userAgent)
        {
            using var request = CreateHttpRequestMessage(url, accessToken, userAgent);
            // The request is built before the offline check here, but the using declaration still
            // disposes it when the throw leaves the method.
            if (_simulateOffline.PretendOffline)
                throw new HttpRequestException();

            using (HttpResponseMessage response = await _httpClient.SendAsync(request))
            {
                response.EnsureSuccessStatusCode();
                // Only the DownloadUrl property is read, without going to the gate. If that
                // property is missing, the cast gives null and the Uri constructor throws
                // ArgumentNullException. That exception, like every other failure in this method,
                // reaches the caller.
                dynamic js = JsonConvert.DeserializeObject(await response.Content.ReadAsStringAsync());
                return new Uri((string)js["DownloadUrl"]);
            }
        }

        public async Task<CategoryConfigResult?> GetCategoriesConfigAsync()
        {
            var baseUrl = GetAssetServiceAPIBaseUrl();

            try
            {
                // The offline check sits inside the try here, so simulated offline mode is logged
                // and gives null, just like a real failure.
                if (_simulateOffline.PretendOffline)
                    throw new HttpRequestException();
                var url = new Uri(baseUrl, NeverTranslateClass.NeverTranslate("/api/v1/cfg/camtasia")); 

                using (HttpResponseMessage response = await _httpClient.GetAsync(url))
                {
                    response.EnsureSuccessStatusCode();

                    string responseContent = await response.Content.ReadAsStringAsync();
                    _assetServiceGate.ReportAssetNetworkQuery(url, string.Empty, responseContent);

                    var settings = new JsonSerializerSettings
                    {
                        Error = (obj, args) =>
                        {
                            args.ErrorContext.Handled = true;
                        }
                    };
                    return JsonConvert.DeserializeObject<CategoryConfigResult>(responseContent, settings);
                }
            }
            catch (Exception ex)
            {
                _errorLogger.LogException(ex);
                _errorLogger.LogError(NeverTranslateClass.NeverTranslate("Failed to get category configuration"));
            }

            return null;
        }

        public void Dispose()
        {
            // Dispose(true) releases the owned HttpClient, and SuppressFinalize follows the usual
            // dispose pattern for subclasses.
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            // Only the HttpClient needs releasing, so nothing is done when disposing is false.
            if (disposing)
            {
                _httpClient.Dispose();
            }
        }
    }
}
