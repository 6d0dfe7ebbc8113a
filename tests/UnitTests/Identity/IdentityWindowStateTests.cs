using System;
using Identity.Product.Services.Impl;
using Identity.Product.UI.Interfaces;
using Identity.Product.UI.ViewModel;
using UI.ViewModel;
using Xunit;

namespace UnitTests.Identity
{
    /// <summary>
    /// The identity window shows the view of its state's content type; licence retry and the
    /// browser sign-in's waiting are the window's own.
    /// </summary>
    public class IdentityWindowStateTests
    {
        [Fact]
        public void EveryStateTheControllerOpensTheWindowInHasAView()
        {
            foreach (var window in Enum.GetValues<WindowEnum>())
            {
                if (window is WindowEnum.None or WindowEnum.Account or WindowEnum.LicenseRetry or WindowEnum.WaitingForSignInWindow)
                {
                    continue;
                }

                Assert.NotNull(IdentityViewModel.ContentTypeOf(ViewStateController.WindowEnumToLicensingUIViewStates(window)));
            }

            // The trial windows open in their transition states; the window's key anchor goes to key entry.
            Assert.Equal(ContentType.ContinueTrial, IdentityViewModel.ContentTypeOf(LicensingUIViewStates.ViewState.TransitionToTrialReminder));
            Assert.Equal(ContentType.Expired, IdentityViewModel.ContentTypeOf(LicensingUIViewStates.ViewState.TransitionToTrialExpired));
            Assert.Equal(ContentType.EnterKey, IdentityViewModel.ContentTypeOf(LicensingUIViewStates.ViewState.EnterKeyViewState));
            Assert.Null(IdentityViewModel.ContentTypeOf(LicensingUIViewStates.ViewState.Undefined));
        }
    }
}
