/*
 * Checks how the access token's expiry and the refresh token together decide IsSignedIn and
 * RefreshableToken on a UserProfile, and that OnSignOut clears both.
 */
using System;
using Identity.Product.Services.Model;
using Xunit;

namespace UnitTests.Identity
{
    public class TokenTests
    {
        [Fact]
        public void ATokenExpiresSixtySecondsEarlyAndIsThenRefreshable()
        {
            var profile = new UserProfile();
            profile.Token.AccessToken = ViewStateControllerTests.StoredCredential();
            profile.Token.ExpiresIn = 3600;
            // With a lifetime of 3600 s and creation 3530 s ago, 70 s remain, more than the 60 s
            // margin. The token is not yet expired and, with no refresh token, is not refreshable.
            profile.Token.CreationTime = DateTime.Now.AddSeconds(-3530);
            Assert.False(profile.Token.IsExpired);
            Assert.True(profile.IsSignedIn);
            Assert.False(profile.RefreshableToken);

            // Creation 3545 s ago leaves 55 s, inside the 60 s margin, so the token already counts
            // as expired.
            profile.Token.CreationTime = DateTime.Now.AddSeconds(-3545);
            Assert.True(profile.Token.IsExpired);
            // An expired access token alone no longer signs in; with a refresh token it does and
            // can be refreshed.
            Assert.False(profile.IsSignedIn);
            profile.Token.RefreshToken = ViewStateControllerTests.StoredCredential();
            Assert.True(profile.IsSignedIn);
            Assert.True(profile.RefreshableToken);

            profile.OnSignOut();
            Assert.False(profile.IsSignedIn);
            Assert.False(profile.RefreshableToken);
        }
    }
}
