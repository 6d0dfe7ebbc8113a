/*
 * Shows the account engine's information message boxes through the Win32 MessageBoxW call, each
 * owned by the window handle the parent provider returns at the moment of showing. The three
 * public messages pass a body and a caption from the SDK resources to one private Show, which puts
 * the product name in front of the caption when the product has one.
 */
using System;
using System.Runtime.InteropServices;
using CommonManagedRes;
using Identity.Product.Services.Interfaces;
using Identity.Product.Services.Model;
using Identity.Product.UI.Interfaces;

namespace Identity.Product.Services.Impl
{
    /// <summary>
    /// Message boxes of the account engine, owned by the window the parent provider gives.
    /// </summary>
    internal sealed class MessageDisplayer : IMessageDisplayer
    {
        /// <summary>
        /// MB_ICONINFORMATION style flag passed as the box type; no button flag is added, so the
        /// box shows only OK.
        /// </summary>
        private const uint MbIconInformation = 0x40;

        private readonly IContentProvider _provider;
        private readonly Func<IntPtr> _parentProvider;
        private readonly ProductData _product;

        public MessageDisplayer(IContentProvider provider, Func<IntPtr> parentProvider, ProductData product)
        {
            _provider = provider;
            _parentProvider = parentProvider;
            _product = product;
        }

        /// <summary>
        /// Returns true in every case once the box is closed, because MessageBoxW blocks until the
        /// user dismisses it.
        /// </summary>
        public bool ShowKeyNotFoundMessage()
        {
            Show(IdentityProductSDK.WeCouldNotFindLicenseLabel, IdentityProductSDK.LicenseNotFoundLabel);
            return true;
        }

        public void ShowNoInternetMessage()
        {
            Show(IdentityProductSDK.TokenIssuerUnreachableBody, IdentityProductSDK.TokenIssuerUnreachableHeader);
        }

        public void ShowOfflineActivationDisabledMessage()
        {
            Show(IdentityProductSDK.OfflineActivationKeyInputBody, IdentityProductSDK.OfflineActivationKeyInputLabel);
        }

        private void Show(string text, string caption)
        {
            // With no provider, or a provider returning nothing, the owner is IntPtr.Zero and the
            // box has no owner window; product "Editor" with caption "License" gives "Editor -
            // License".
            MessageBoxW(_parentProvider?.Invoke() ?? IntPtr.Zero, text, string.IsNullOrEmpty(_product?.Name) ? caption : _product.Name + " - " + caption, MbIconInformation);
        }

        [DllImport("user32.dll", CharSet = CharSet.Unicode)]
        private static extern int MessageBoxW(IntPtr hWnd, string text, string caption, uint type);
    }
}
