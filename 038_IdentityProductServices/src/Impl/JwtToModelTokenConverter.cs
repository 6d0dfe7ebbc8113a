using System;
using Identity.Product.Services.Model;
using ObsaDex.CloudServices.OAuthAccessTokenProvider;
using Routines.Utils;

namespace Identity.Product.Services.Impl
{
    /// <summary>
    /// Turns what the token server sends, or a bare JWT access token, into the profile's token.
    /// </summary>
    internal sealed class JwtToModelTokenConverter
    {
        private readonly JwtSecurityTokenWrapper _jwt;

        public JwtToModelTokenConverter(JwtSecurityTokenWrapper jwt)
        {
            _jwt = jwt;
        }

        public Token Convert(ObsaDexAccessToken token)
        {
            return TokenConverter.Convert(token);
        }

        /// <summary>
        /// A bare access token: its id and expiry are read from its claims; it has no refresh token.
        /// </summary>
        public Token Convert(string jwt)
        {
            var now = DateTime.Now;
            return new Token
            {
                AccessToken = new SecureCredential(jwt.ToCharArray()),
                CreationTime = now,
                ExpiresIn = (int)Math.Max(0, (_jwt.GetValidTo(jwt) - now).TotalSeconds),
                TokenType = "Bearer",
                ObsaDexId = _jwt.GetClaim(jwt, "obsadex_id"),
            };
        }
    }
}
