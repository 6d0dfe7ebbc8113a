using System;
using System.Linq;
using Microsoft.IdentityModel.JsonWebTokens;

namespace Identity.Product.Services.Impl
{
    /// <summary>
    /// Reads the claims of a JWT access token; the signature is the issuer's to check.
    /// </summary>
    internal sealed class JwtSecurityTokenWrapper
    {
        public string GetClaim(string jwt, string claimType)
        {
            return new JsonWebToken(jwt).Claims.FirstOrDefault(c => c.Type.Contains(claimType, StringComparison.OrdinalIgnoreCase))?.Value;
        }

        public DateTime GetValidTo(string jwt)
        {
            return new JsonWebToken(jwt).ValidTo.ToLocalTime();
        }
    }
}
