/*
 * Creates an activation key conveyor and runs Init on it before returning, so callers receive an
 * object that is ready for its key calls.
 */
using Identity.Product.Services.Interfaces;
using Identity.Product.Services.Model;

namespace Identity.Product.Services.Impl.KeyConveyor
{
    internal static class Factory
    {
        public static IKeyConveyor GetKeyConveyor(ProductData product, UserProfile profile, IHttpClientFactory httpClientFactory)
        {
            var conveyer = new ActivationKeyConveyor(httpClientFactory);
            conveyer.Init(product, profile);
            return conveyer;
        }
    }
}
