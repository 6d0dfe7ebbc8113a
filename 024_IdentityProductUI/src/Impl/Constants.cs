/*
 * Pack URI of the user image bundled as an application resource.
 */
namespace Identity.Product.UI.Impl
{
    internal static class Constants
    {
        public const string UserImageUrl = @"pack://application:,,,/Identity-UI-Win;component/Images/user.png";
    }
}
