using Identity.Product.Services.Impl.ServerUri;
using Identity.Product.Services.Interfaces;
using Identity.Product.Services.Model;
using NeverTranslateNS;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Threading.Tasks;
using ObsaDex.CloudServices.Api.Apis.Activation;
using ObsaDex.CloudServices.Api.OAuth;
using ObsaDex.Logging;

namespace Identity.Product.Services.Impl.KeyConveyer
{
    /// <summary>
    /// Talks to the activation service for one product and one user profile. Init must run before
    /// any other member, since every call reads the stored product and profile.
    /// </summary>
    internal class ActivationKeyConveyer : IKeyConveyer
    {
        private Dictionary<string, int> _productIdMapping;
        private Dictionary<LicenseType, License.KeyTypeEnum> _licenseTypeMapping;

        private ProductData _productData;
        private UserProfile _profile;

        public void Init(ProductData product, UserProfile profile)
        {
            _productData = product;
            _profile = profile;
        }

        public Task<List<License>> RetrieveKeysAsync()
        {
            Log.Info(NeverTranslateClass.NeverTranslate("RetrieveKeyAsync"));

            var licenses = new List<License>();
            var taskSource = new TaskCompletionSource<List<License>>();
            // Returns an already completed empty list while signed out or while a key send is
            // pending, so no request is made and callers still get a finished task.
            if (!_profile.IsSignedIn || _profile.License.SendKeyPending)
            {
                Log.Info(NeverTranslateClass.NeverTranslate($"Not retrieving: either not signed in ({_profile.IsSignedIn}) or a key send is pending ({_profile.License.SendKeyPending})"));
                taskSource.SetResult(licenses);
                return taskSource.Task;
            }

            var tokenProvider = OAuthObjectFactory.AccessTokenProvider(OAuthObjectFactory.ObsaDexAccessToken(_profile), _productData.Credentials);
            var apiConfig = new ObsaDex.CloudServices.Api.Apis.ApiConfig(Activation.Instance.GetServerUriFromSettings().AbsoluteUri);
            var activationApi = new ActivationKeyApi(tokenProvider, apiConfig);

            // A faulted request is logged and yields an empty list rather than a faulted task, so
            // callers cannot tell a failure from an account with no keys.
            return activationApi.GetKeysAsync(_profile.Token.ObsaDexId).ContinueWith(kt =>
            {
                if (kt.IsFaulted)
                {
                    HandleExceptions(kt.Exception);
                }
                else
                {
                    Log.Info(NeverTranslateClass.NeverTranslate($"{kt.Result.Count} keys found"));
                    // Only keys whose mapped product id equals the profile's current key product
                    // id are kept. An unknown product name maps to 0, so it matches only when the
                    // current key's id is also 0.
                    licenses.AddRange(kt.Result
                                    .Select(k => new License
                                     {
                                         Key = k.Key,
                                         KeyType = GetLicenseType(k.KeyItem.LicenseType),
                                         KeySource = License.KeySourceEnum.ObsaDex,
                                         CreateTime = k.KeyItem.GenerationDate,
                                         ProductId = GetProductId(k.KeyItem.Product),
                                         ProductVersion = k.KeyItem.Version,
                                         IsCounterfeitKey = k.KeyItem.IsCounterfeitKey
                                     })
                                    .Where(PassesFilter));
                }

                // The continuation's return value is what callers receive. The taskSource result
                // set here is never returned.
                taskSource.SetResult(licenses);
                return licenses;
            });
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void SendKey()
        {
            Log.Info(NeverTranslateClass.NeverTranslate($"SendKey: '{HelpersImpl.MaskedKey(_profile.License.Key)}'/{_profile.License.KeyType}"));
            // Multi-user keys are never registered with the account. Unregistered profiles and
            // profiles that cannot register also return without changing SendKeyPending.
            if (!_profile.IsRegistered || _profile.License.KeyType == License.KeyTypeEnum.MultiUser || !_profile.CanRegister)
                return;

            if (!WebUtil.Connection.Available())
            {
                // Offline, the key is only flagged. RetrieveKeysAsync then returns nothing until a
                // later send clears the flag.
                _profile.License.SendKeyPending = true;
                return;
            }

            try
            {
                var tokenProvider = OAuthObjectFactory.AccessTokenProvider(OAuthObjectFactory.ObsaDexAccessToken(_profile), _productData.Credentials);
                var apiConfig = new ObsaDex.CloudServices.Api.Apis.ApiConfig(Activation.Instance.GetServerUriFromSettings().AbsoluteUri);
                var activationApi = new ActivationKeyApi(tokenProvider, apiConfig);
                // Blocks the calling thread until the request finishes. KeyRegistered is set only
                // if AddKeyAsync completes without throwing.
                activationApi.AddKeyAsync(_profile.Token.ObsaDexId, _profile.License.Key).Wait();
                _profile.License.KeyRegistered = true;
            }
            catch (Exception e)
            {
                Log.Exception(e);
            }
            finally
            {
                // The pending flag is cleared even when the send fails, so a failed send is not
                // retried automatically.
                _profile.License.SendKeyPending = false;
            }
        }

        [SuppressMessage("Microsoft.Design", "CA1031:DoNotCatchGeneralExceptionTypes")]
        public void DeleteKey()
        {
            // An empty key has nothing to delete. The same registration checks as SendKey apply
            // here, but there is no offline check.
            if (!_profile.IsRegistered || string.IsNullOrEmpty(_profile.License.Key) || !_profile.CanRegister)
                return;

            try
            {
                var tokenProvider = OAuthObjectFactory.AccessTokenProvider(OAuthObjectFactory.ObsaDexAccessToken(_profile), _productData.Credentials);
                var apiConfig = new ObsaDex.CloudServices.Api.Apis.ApiConfig(Activation.Instance.GetServerUriFromSettings().AbsoluteUri);
                var activationApi = new ActivationKeyApi(tokenProvider, apiConfig);
                activationApi.DeleteKeyAsync(_profile.Token.ObsaDexId, _profile.License.Key).Wait();
                // The local license is cleared only after the server delete succeeds. On failure
                // the key stays in the profile and the error is only logged.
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
            return _profile.License.ProductId == license.ProductId;
        }

        /// <summary>
        /// Lowercase product names map to ids. Both "camtasiastudio" and "camtasia studio" are keys
        /// here, with different ids.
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
            // The lookup ignores case. For example, "Snagit" gives 1, and a name missing from the
            // map gives 0. A null name throws.
            if (!ProductIdMapping.ContainsKey(name.ToLowerInvariant())) return 0;   // failed lookup

            return ProductIdMapping[name.ToLowerInvariant()];
        }

        private Dictionary<LicenseType, License.KeyTypeEnum> LicenseTypeMapping => _licenseTypeMapping ?? (_licenseTypeMapping = new Dictionary<LicenseType, License.KeyTypeEnum>
        {
            {LicenseType.SingleUser, License.KeyTypeEnum.SingleUser },
            {LicenseType.MultiUser, License.KeyTypeEnum.MultiUser }
        });

        private License.KeyTypeEnum GetLicenseType(LicenseType type)
        {
            Log.Info(NeverTranslateClass.NeverTranslate($"License Type='{type}'"));
            if (!LicenseTypeMapping.ContainsKey(type))
            {
                // Any license type other than SingleUser or MultiUser becomes Evaluation.
                return License.KeyTypeEnum.Evaluation;// degenerate case; assume evaluation
            }

            return LicenseTypeMapping[type];
        }

        private static void HandleExceptions(AggregateException exception)
        {
            if (exception == null)
            {
                return;
            }

            Log.Exception(exception);
            // Each inner exception is logged separately as well as the aggregate.
            foreach (var ex in exception.InnerExceptions)
            {
                Log.Exception(ex);
            }
        }
    }
}
