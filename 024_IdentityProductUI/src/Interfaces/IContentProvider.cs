/*
 * Supplies display content by ContentType, retry content that depends on whether the File menu
 * opened it, and URIs for help, sign-in, sign-out, redirects, upgrades and earlier downloads.
 */
using Identity.Product.UI.Impl;
using System;

namespace Identity.Product.UI.Interfaces
{
    public interface IContentProvider
    {
        IContent GetContent(ContentType contentType);

        IContent GetLicenseRetryContentVM(bool wasOpenedFromFileMenu);

        Uri GetHelpLink(AssistanceType linkType);

        Uri GetSignInLink();

        Uri GetSignOutLink();

        Uri GetRedirectLink();

        Uri GetSignOutRedirectLink();

        Uri GetUpgradeCenterLink();

        Uri GetPreviousVersionDownloadLink();
    }
}
