/*
 * Tests how ViewStateController picks the licensing window from a UserProfile and a ProductData.
 * Three helpers, also used by the other identity tests, build a product without its constructor, a
 * credential already in stored form, and a signed-in profile. The tests walk the trial,
 * licence-error and unlimited-trial states. One controller is reused across profile changes, which
 * shows that it reads the profile at each call rather than keeping a copy.
 */
using System.Runtime.CompilerServices;
using System.Reflection;
using Identity.Product.Services.Impl;
using Identity.Product.Services.Model;
using Identity.Product.UI;
using Routines.Utils;
using UI.ViewModel;
using Xunit;

namespace UnitTests.Identity
{
    public class ViewStateControllerTests
    {
        // ProductData's colours are WPF types; the controller reads only IsUnlimitedTrial, so the
        // product is made without its constructor.
        internal static ProductData Product(bool unlimitedTrial = false)
        {
            // GetUninitializedObject allocates without running any constructor or field
            // initialiser, so every other member stays at its default value.
            var product = (ProductData)RuntimeHelpers.GetUninitializedObject(typeof(ProductData));
            product.IsUnlimitedTrial = unlimitedTrial;
            return product;
        }

        // A stored (already encrypted) credential, as the profile cache holds it once read: reading
        // or encrypting one needs the Windows data protection API.
        internal static SecureCredential StoredCredential()
        {
            var credential = new SecureCredential();
            // Reflection writes the private field directly, so no encryption call is made. If the
            // field were renamed, GetField would return null and SetValue would throw
            // NullReferenceException in every test that uses this helper.
            typeof(SecureCredential).GetField("_encryptedCredential", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(credential, System.Text.Encoding.UTF8.GetBytes("stored"));
            return credential;
        }

        /// <summary>
        /// These tests treat HasAccount plus a refresh token as signed in. A refresh token keeps
        /// IsSignedIn true whatever the access token's age.
        /// </summary>
        private static UserProfile SignedIn(UserProfile profile)
        {
            profile.HasAccount = true;
            profile.Token.RefreshToken = StoredCredential();
            return profile;
        }

        [Fact]
        public void StartUpWindowFollowsAccountAndTrialState()
        {
            var signedOut = new UserProfile { TrialDaysLeft = 30 };
            // A signed-out profile with 30 trial days gets TrialWelcome. Signed in but with the
            // trial not started gives SignedInWelcome. A started trial gives TrialReminder while
            // days remain and TrialExpired at 0.
            Assert.Equal(WindowEnum.TrialWelcome, new ViewStateController(signedOut, Product()).StartUpWindowType());

            var trialNotStarted = SignedIn(new UserProfile { TrialDaysLeft = 30 });
            Assert.Equal(WindowEnum.SignedInWelcome, new ViewStateController(trialNotStarted, Product()).StartUpWindowType());

            var trial = SignedIn(new UserProfile { TrialDaysLeft = 12, TrialIsStarted = true });
            Assert.Equal(WindowEnum.TrialReminder, new ViewStateController(trial, Product()).StartUpWindowType());

            var expired = SignedIn(new UserProfile { TrialDaysLeft = 0, TrialIsStarted = true });
            Assert.Equal(WindowEnum.TrialExpired, new ViewStateController(expired, Product()).StartUpWindowType());
            expired.TrialExtended = TrialExtendedEnum.PreviouslyExtendedTrial;
            // The same expired profile flips to TrialEnded once its trial was previously extended,
            // so that flag chooses between the two expiry windows.
            Assert.Equal(WindowEnum.TrialEnded, new ViewStateController(expired, Product()).StartUpWindowType());

            // An expired trial signed out goes back to the sign-in welcome; a registered profile
            // needs no window.
            expired.Token.Revoke();
            Assert.Equal(WindowEnum.TrialWelcome, new ViewStateController(expired, Product()).StartUpWindowType());
            Assert.Equal(WindowEnum.None, new ViewStateController(new UserProfile { IsRegistered = true }, Product()).StartUpWindowType());
        }

        [Fact]
        public void LicenceErrorsComeBeforeTheTrial()
        {
            // The trial still has 12 days, yet the subscription error wins, so licence errors are
            // checked before the trial state.
            var profile = SignedIn(new UserProfile { TrialDaysLeft = 12, TrialIsStarted = true, LicenseError = LicenseErrorCode.SubscriptionExpired });
            var controller = new ViewStateController(profile, Product());
            Assert.Equal(WindowEnum.SubscriptionExpired, controller.StartUpWindowType());

            profile.License.ActivationType = global::Identity.Product.Common.Model.ActivationType.DeviceBased;
            // Device-based activation turns the same error into its passive window.
            Assert.Equal(WindowEnum.SubscriptionExpiredPassive, controller.LicenseStateWindowType());

            // The start-up network failure changes only the subscription-expired result. With
            // RefreshCallFailed or TokenIssuerUnreachable set afterwards, the same start-up error
            // still gives LeaseExpired and TokenIssuerUnreachable.
            profile.StartupRefreshErrorCode = LicenseErrorCode.NetworkConnectionFailed;
            Assert.Equal(WindowEnum.LeaseExpiredNoInternet, controller.LicenseStateWindowType());

            profile.LicenseError = LicenseErrorCode.RefreshCallFailed;
            Assert.Equal(WindowEnum.LeaseExpired, controller.LicenseStateWindowType());
            profile.LicenseError = LicenseErrorCode.TokenIssuerUnreachable;
            Assert.Equal(WindowEnum.TokenIssuerUnreachable, controller.LicenseStateWindowType());
        }

        [Fact]
        public void UnlimitedTrialAndSignInRouting()
        {
            var profile = SignedIn(new UserProfile { TrialDaysLeft = 0, TrialIsStarted = true });
            var controller = new ViewStateController(profile, Product(unlimitedTrial: true));
            // An unlimited trial needs no start-up window even at 0 days left.
            Assert.Equal(WindowEnum.None, controller.StartUpWindowType());
            Assert.Equal(LicensingUIViewStates.ViewState.SoftwareKey, controller.NextViewAfterSignIn(LicensingUIViewStates.ViewState.TrialEnded));
            Assert.Equal(LicensingUIViewStates.ViewState.None, controller.NextViewAfterSignIn(LicensingUIViewStates.ViewState.TrialWelcomeWindow));
            // WindowEnum.Account has no licensing view state, so the conversion throws
            // ArgumentOutOfRangeException rather than returning a default.
            Assert.Throws<System.ArgumentOutOfRangeException>(() => ViewStateController.WindowEnumToLicensingUIViewStates(WindowEnum.Account));
        }
    }
}
