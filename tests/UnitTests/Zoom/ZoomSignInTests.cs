/*
 * Signs in through ZoomAuthenticationManager against an AuthConnection whose callback decides, per
 * grant type and grant, how many seconds the issued token lasts, or refuses it with null. The
 * tests trace a token refresh, a refused refresh that ends in signed-out, and a wrong
 * authorization code.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PluginCommon.Utils;
using Xunit;
using Zoom.Authentication;
using Zoom.Cryptography;

namespace UnitTests.Zoom
{
    [Collection("Zoom service")]
    public class ZoomSignInTests
    {
        private static ZoomAuthenticationManager SignInManager(AuthConnection connection, string code)
        {
            // The connection's Browser(code) supplies the browser side, with the code it is given;
            // the last argument is null.
            return new ZoomAuthenticationManager(new RequestHelper(), new PkceFactory(), new SessionKeyCreator(), new EnvelopeCrypto(), connection.Browser(code), null);
        }

        [Fact]
        public async Task ATokenAboutToExpireIsRefreshedAndARefusedRefreshSignsOut()
        {
            var refreshes = new List<string>();
            using var connection = new AuthConnection((grantType, grant) =>
            {
                if (grantType == "refresh_token")
                    refreshes.Add(grant);
                // code-1 and refresh-code-1 each get a 30 second lifetime; anything else,
                // including refresh-refresh-code-1, is refused.
                return grant == "code-1" ? 30 : grant == "refresh-code-1" ? 30 : null;
            });
            var manager = SignInManager(connection, "code-1");
            Assert.True(await manager.AuthenticateAndSetCredentialsAsync());

            // 30 s left is within the minute kept in hand: refreshed with the refresh token.
            Assert.Equal("access-refresh-code-1", await manager.GetAccessTokenAsync());
            // The next refresh (refresh-refresh-code-1) is refused.
            Assert.Null(await manager.GetAccessTokenAsync());
            Assert.False(manager.IsSignedIn());
            // Access and refresh tokens are named from their grant with "access-" and "refresh-"
            // in front, as the expected strings show.
            Assert.Equal(new[] { "refresh-code-1", "refresh-refresh-code-1" }, refreshes);
        }

        [Fact]
        public async Task AWrongCodeIsRefusedAndLeavesTheUserSignedOut()
        {
            using var connection = new AuthConnection((grantType, grant) => grant == "code-1" ? 3600 : null);
            var manager = SignInManager(connection, "code-2");

            // The callback accepts only code-1, so code-2 is refused.
            Assert.False(await manager.AuthenticateAndSetCredentialsAsync());
            Assert.False(manager.IsSignedIn());
            Assert.Null(await manager.GetAccessTokenAsync());
        }
    }
}
