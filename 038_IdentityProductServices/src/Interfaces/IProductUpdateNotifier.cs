using System;

namespace Identity.Product.Services.Interfaces
{
    /// <summary>
    /// Tells the account UI when an update of the product becomes available.
    /// </summary>
    public interface IProductUpdateNotifier
    {
        event EventHandler<ProductUpdateAvailableChangedEventArgs> ProductUpdateAvailableChanged;
    }
}
