using Identity.Product.Services.Interfaces;
using Identity.Product.Services.Model;

namespace Identity.Product.Services.Impl.KeyConveyer
{
    /// <summary>
    /// Returns a conveyer whose Init has already run with the given product and profile.
    /// </summary>
    internal static class Factory
    {
        public static IKeyConveyer GetKeyConveyer(ProductData product, UserProfile profile)
        {
            // Every call builds a new conveyer, so no state is shared between callers.
            var conveyer = new ActivationKeyConveyer();
            conveyer.Init(product, profile);
            return conveyer;
        }
    }
}
