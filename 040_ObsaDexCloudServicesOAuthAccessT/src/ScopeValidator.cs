using System;
using System.Linq;

namespace ObsaDex.CloudServices.OAuthAccessTokenProvider;

public static class ScopeValidator
{
    private const string _productScopePrefix = "tsc.";
    private const string _offlineAccessScope = "offline_access";

    /// <summary>
    /// A scope list (comma or space separated) is client-safe when it is not blank and every scope
    /// in it is one a signed-in user may hand to a public client: the product's own delegated
    /// scopes and offline_access. Any other scope, such as a service's, makes the whole list unsafe.
    /// </summary>
    public static bool IsClientSafeScope(string scope)
    {
        if (string.IsNullOrWhiteSpace(scope))
        {
            return false;
        }
        return scope.Split(new[] { ',', ' ' }, StringSplitOptions.RemoveEmptyEntries)
            .All(s => s == _offlineAccessScope || s.StartsWith(_productScopePrefix, StringComparison.Ordinal));
    }
}
