/*
 * Event data that carries one immutable flag saying whether a product update is available.
 */
using System;

namespace Identity.Product.Services.Interfaces
{
    public sealed class ProductUpdateAvailableChangedEventArgs : EventArgs
    {
        public bool UpdateAvailable { get; }

        public ProductUpdateAvailableChangedEventArgs(bool updateAvailable)
        {
            UpdateAvailable = updateAvailable;
        }
    }
}
