/*
 * Copies product and profile data into the licensing view models in one pass per call. Nothing is
 * bound, so a later change to the product or profile shows only after Copy runs again. Each
 * product color becomes a new solid brush, and a missing color becomes a null brush.
 */
using System.Windows.Media;
using Identity.Product.Services.Model;
using Identity.Product.UI;
using Identity.Product.UI.ViewModel;

namespace Identity.Product.Services.Impl
{
    /// <summary>
    /// Fills the licensing view models from the product and the profile at the time of the call.
    /// </summary>
    internal static class ViewModelCopyExtensions
    {
        public static void Copy(this ProductViewModel vm, ProductData product)
        {
            vm.Name = product.Name;
            vm.Version = product.Version;
            vm.Icon = product.Icon;
            vm.Colors = new ProductViewModel.ProductColors
            {
                AccountDropdownCornerColorBrush = Brush(product.ProductColors?.AccountDropdownCornerColorBrush),
                TextColor = Brush(product.ProductColors?.TextColor),
                LinkColorOverride = Brush(product.ProductColors?.LinkColorOverride),
            };
        }

        public static void Copy(this ProfileViewModel vm, UserProfile profile)
        {
            // profile.User is read without a null check, so a profile must carry a User before it
            // is copied.
            vm.Update(profile.IsSignedIn, profile.User.DisplayName, profile.User.EmailAddress, profile.User.ProfilePictureUrl);
            vm.IsTrialStarted = profile.TrialIsStarted;
        }

        public static void Copy(this PurchaseViewModel vm, UserProfile profile)
        {
            vm.TrialLength = profile.TrialLength;
            vm.DaysRemaining = profile.TrialDaysLeft;
            // Previously extended and currently extended trials both count as extended; every
            // other value clears the flag.
            vm.IsExtendedTrial = profile.TrialExtended is TrialExtendedEnum.PreviouslyExtendedTrial or TrialExtendedEnum.CurrentlyExtendedTrial;
            vm.TrialExpired = profile.TrialExpired;
        }

        /// <summary>
        /// A new brush is made on each call, so no two colors share a brush instance.
        /// </summary>
        private static Brush Brush(Color? color) => color.HasValue ? new SolidColorBrush(color.Value) : null;
    }
}
