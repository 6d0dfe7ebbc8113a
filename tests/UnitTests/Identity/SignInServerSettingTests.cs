using System;
using Identity.Product.Services;
using Identity.Product.Services.Impl;
using Identity.Product.Services.Impl.ServerUri;
using Xunit;

namespace UnitTests.Identity
{
    public class SignInServerSettingTests
    {
        [Fact]
        public void TheServerSettingMapsToTheSignInServersTokenUrl()
        {
            // What the editor hands the account engine: the Server setting beside the library, Live
            // when none is set. The code exchange and the token refresh post to its token URL.
            Assert.Equal(AccountController.ServerEnum.Live, Settings.Server);
            Assert.Equal(new Uri("https://login.vendor.example/oauth/token"), Signin.Instance.GetServerUriFromSettings());
        }
    }
}
