/*
 * Fetches, adds and removes a profile's license keys on the activation service, and turns fetched
 * keys into License objects. Each request builds a token provider from the profile's access token
 * and the product credentials, reads the server address from settings, and calls the key API with
 * the profile's account id. Retrieved keys are converted through two lookup tables, one for
 * product id and one for key type, each built on first use. They are then kept only when their
 * product id equals the one on the profile's current license. Request failures are logged rather
 * than thrown.
 */
using Identity.Product.Services.Impl.ServerUri;
using Identity.Product.Services.Interfaces;
using Identity.Product.Services.Model;
using Identity.Product.Common.Model;
using Identity.Product.UI.Utils;
using NeverTranslateNS;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Activation;
using ObsaDex.Logging;

namespace Identity.Product.Services.Impl.KeyConveyor
{
    /// <summary>
    /// Talks to the activation service for one product and one user profile. Init must run before
    /// any other member, since every call reads the stored product and profile. The requests go
    /// through the account engine's HTTP client, with the signed-in profile's access token.
    /// </summary>
    internal class ActivationKeyConveyor : IKeyConveyor
    {
        private readonly IHttpClientFactory _httpClientFactory;
        /// <summary>
        /// Both tables stay null until their property first reads them, and are then reused for the
        /// object's lifetime.
        /// </summary>
        private Dictionary<string, int> _productIdMapping;
        private Dictionary<LicenseType, KeyType> _licenseTypeMapping;

        private ProductData _productData;
        private UserProfile _profile;

        public ActivationKeyConveyor(IHttpClientFactory httpClientFactory)
        {
            _httpClientFactory = httpClientFactory;
        }

        public void Init(ProductData product, UserProfile profile)
        {
            _productData = product;
            _profile = profile;
        }

        public Task<List<License>> RetrieveKeysAsync()
        {
            Log.Info(NeverTranslateClass.NeverTranslate("RetrieveKeyAsync"));

            // This list is shared with the continuation, which fills it in place and returns the
            // same list.
            var licenses = new List<License>();
            var taskSource = new TaskCompletionSource<List<License>>();
            // Returns an already completed empty list while signed out, so no request is made and
            // callers still get a finished task.
            if (!_profile.IsSignedIn)
            {
                Log.Info(NeverTranslateClass.NeverTranslate("Not retrieving: not signed in"));
                taskSource.SetResult(licenses);
                return taskSource.Task;
            }

            // A new token provider, config and API client are built on every call, so the server
            // setting and access token are read again each time.
            var tokenProvider = OAuthObjectFactory.AccessTokenProvider(OAuthObjectFactory.ObsaDexAccessToken(_profile), _productData.Credentials);
            var apiConfig = new ObsaDex.CloudServices.Api.Apis.ApiConfig(ServerUri.Activation.Instance.GetServerUriFromSettings().AbsoluteUri);
            var activationApi = new ActivationKeyApi(tokenProvider, apiConfig, _httpClientFactory.GetHttpClient());

            // The continuation runs whether the request fails or succeeds. On a fault the errors
            // are logged and the result is the empty list, so callers get a completed task instead
            // of an exception.
            return activationApi.GetKeysAsync(_profile.Token.ObsaDexId).ContinueWith(kt =>
            {
                if (kt.IsFaulted)
                {
                    HandleExceptions(kt.Exception);
                }
                else
                {
                    Log.Info(NeverTranslateClass.NeverTranslate($"{kt.Result.Count} keys found"));
                    // Each fetched key is mapped first and filtered after, so the filter compares
                    // the mapped product id. A name missing from the table maps to 0, and such a
                    // key survives only if the profile's license id is also 0.
                    licenses.AddRange(kt.Result
                                    .Select(k => new License
                                     {
                                         Key = k.Key,
                                         KeyType = GetLicenseType(k.KeyItem.LicenseType),
                                         ProductId = GetProductId(k.KeyItem.Product),
                                         ProductVersion = k.KeyItem.Version,
                                         IsCounterfeitKey = k.KeyItem.IsCounterfeitKey
                                     })
                                    .Where(PassesFilter));
                }

                taskSource.SetResult(licenses);
                return licenses;
            });
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public async Task SendKeyAsync()
        {
            Log.Info(NeverTranslateClass.NeverTranslate($"SendKey: '{HelpersImpl.MaskedKey(_profile.License.Key)}'/{_profile.License.KeyType}"));
            // Multi-user keys are never registered with the account. Unregistered profiles also
            // return.
            if (!_profile.IsRegistered || _profile.License.KeyType == KeyType.MultiUser)
                return;

            if (!Connection.Available())
            {
                // Offline, nothing is sent.
                return;
            }

            // Any exception raised in this block is caught below, so the returned task completes
            // without fault for these errors.
            try
            {
                var tokenProvider = OAuthObjectFactory.AccessTokenProvider(OAuthObjectFactory.ObsaDexAccessToken(_profile), _productData.Credentials);
                var apiConfig = new ObsaDex.CloudServices.Api.Apis.ApiConfig(ServerUri.Activation.Instance.GetServerUriFromSettings().AbsoluteUri);
                var activationApi = new ActivationKeyApi(tokenProvider, apiConfig, _httpClientFactory.GetHttpClient());
                // ConfigureAwait(false) means the rest of the method does not need to resume on
                // the caller's context.
                await activationApi.AddKeyAsync(_profile.Token.ObsaDexId, _profile.License.Key).ConfigureAwait(false);
            }
            catch (Exception e)
            {
                // A failed send is logged and not retried automatically.
                Log.Exception(e);
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void DeleteKey()
        {
            // An empty key has nothing to delete. The same registration check as SendKeyAsync
            // applies here, but there is no offline check.
            if (!_profile.IsRegistered || string.IsNullOrEmpty(_profile.License.Key))
                return;

            try
            {
                var tokenProvider = OAuthObjectFactory.AccessTokenProvider(OAuthObjectFactory.ObsaDexAccessToken(_profile), _productData.Credentials);
                var apiConfig = new ObsaDex.CloudServices.Api.Apis.ApiConfig(ServerUri.Activation.Instance.GetServerUriFromSettings().AbsoluteUri);
                var activationApi = new ActivationKeyApi(tokenProvider, apiConfig, _httpClientFactory.GetHttpClient());
                // This blocks until the delete finishes. The license is cleared only after
                // success, because a failure jumps to the catch and leaves the local key intact.
                activationApi.DeleteKeyAsync(_profile.Token.ObsaDexId, _profile.License.Key).Wait();
                _profile.License.Clear();
            }
            catch (Exception e)
            {
                Log.Exception(e);
            }
        }

        private bool PassesFilter(License license)
        {
            Log.Info(NeverTranslateClass.NeverTranslate($"PassesFilter: Expected name: '{_productData.Name}', version: {_productData.Version}"));
            Log.Info(NeverTranslateClass.NeverTranslate($"Incoming product id: {license.ProductId}, version: {license.ProductVersion}"));
            // Only the product id decides the match, and name and version are logged but not
            // compared. For example, a key mapped to id 6 passes only when the profile's license
            // id is 6.
            return _profile.License.ProductId == license.ProductId;
        }

        /// <summary>
        /// Entries are keyed by lowercase names, because GetProductId lowercases the incoming name
        /// with the invariant culture before looking it up.
        /// </summary>
        private Dictionary<string, int> ProductIdMapping => _productIdMapping ?? (_productIdMapping = new Dictionary<string, int>
        {
            { NeverTranslateClass.NeverTranslate("snagit"), 1 },
            { NeverTranslateClass.NeverTranslate("camtasiastudio"), 6 },
            { NeverTranslateClass.NeverTranslate("camtasia studio"), 8 },
            { NeverTranslateClass.NeverTranslate("camtasia mac"), 9 },
            { NeverTranslateClass.NeverTranslate("screencast"), 11 }
        });

        private int GetProductId(string name)
        {
            Log.Info(NeverTranslateClass.NeverTranslate($"Product name='{name}'"));
            // An unknown name yields 0 here rather than a KeyNotFoundException from the indexer
            // below.
            if (!ProductIdMapping.ContainsKey(name.ToLowerInvariant())) return 0;   // failed lookup

            return ProductIdMapping[name.ToLowerInvariant()];
        }

        private Dictionary<LicenseType, KeyType> LicenseTypeMapping => _licenseTypeMapping ?? (_licenseTypeMapping = new Dictionary<LicenseType, KeyType>
        {
            {LicenseType.SingleUser, KeyType.SingleUser },
            {LicenseType.MultiUser, KeyType.MultiUser }
        });

        private KeyType GetLicenseType(LicenseType type)
        {
            Log.Info(NeverTranslateClass.NeverTranslate($"License Type='{type}'"));
            // Only single-user and multi-user have entries, so every other license type falls back
            // to Evaluation.
            if (!LicenseTypeMapping.ContainsKey(type))
            {
                return KeyType.Evaluation;// degenerate case; assume evaluation
            }

            return LicenseTypeMapping[type];
        }

        private static void HandleExceptions(AggregateException exception)
        {
            // Task.Exception is null when the task did not fault, so a null input just returns.
            // Otherwise the aggregate is logged, then each inner exception separately.
            if (exception == null)
            {
                return;
            }

            Log.Exception(exception);
            foreach (var ex in exception.InnerExceptions)
            {
                Log.Exception(ex);
            }
        }
    }
}
