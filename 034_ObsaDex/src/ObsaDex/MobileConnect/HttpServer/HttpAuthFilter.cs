/*
 * Authorizes requests to controllers marked with HttpAuthFilter, and both of two checks must pass.
 * The Authorization header must have the form "ConnectAuth <signature>", and ICallSignature must
 * accept that signature together with the X-Request-Timestamp value. An X-QRCode-Id header must
 * also be present, and IIdentifierRepository must verify it. Either failure sets a 401 result,
 * which stops the action from running.
 */
using Microsoft.AspNetCore.Mvc;
using Microsoft.AspNetCore.Mvc.Filters;

namespace ObsaDex.MobileConnect.HttpServer
{
    public sealed class HttpAuthFilter : IAuthorizationFilter
    {
        public static string AuthorizationScheme => "ConnectAuth";
        
        private readonly IIdentifierRepository _identifierRepository;
        private readonly ICallSignature _callSignature;
        
        public HttpAuthFilter(IIdentifierRepository identifierRepository, ICallSignature callSignature)
        {
            _identifierRepository = identifierRepository;
            _callSignature = callSignature;
        }
        
        public void OnAuthorization(AuthorizationFilterContext context)
        {
            if (!HasValidCallSignature(context))
            {
                context.Result = new UnauthorizedResult();
            }
            
            // The second check runs even when the first already failed; both only assign the same
            // 401 result.
            if (!ValidateQRCodeHeader(context))
            {
                context.Result = new UnauthorizedResult();
            }
        }

        private bool ValidateQRCodeHeader(AuthorizationFilterContext context)
        {
            if (!context.HttpContext.Request.Headers.TryGetValue("X-QRCode-Id", out var headerValue))
            {
                return false;
            }
            
            // Single throws InvalidOperationException if the header carries more than one value.
            return _identifierRepository.Verify(headerValue.Single()!);
        }

        private bool HasValidCallSignature(AuthorizationFilterContext context)
        {
            if (!context.HttpContext.Request.Headers.TryGetValue("X-Request-Timestamp", out var timestamps))
            {
                return false;
            }

            var authHeader = context.HttpContext.Request.Headers.Authorization.ToString();

            if (string.IsNullOrEmpty(authHeader))
            {
                return false;
            }
            
            // The scheme needs a trailing space and an exact, case-sensitive match, so
            // "ConnectAuth abc" yields signature "abc" while "connectauth abc" or "ConnectAuthabc"
            // is rejected.
            var scheme = AuthorizationScheme + " ";
            
            if (!authHeader.StartsWith(scheme, StringComparison.Ordinal))
            {
                return false;
            }

            var signature = authHeader.Substring(scheme.Length);
            
            if (string.IsNullOrEmpty(signature))
            {
                return false;
            }
            
            // Only the first timestamp value is passed to the signature check.
            if (!_callSignature.IsValid(signature, timestamps.First()!))
            {
                return false;
            }
            
            return true;
        }
    } 
}
