/*
 * Kinds of license the UI handles, plus an Invalid value.
 */
namespace Identity.Product.UI.Impl
{
    public enum LicenseType
    {
        Trial,
        Subscription,
        Perpetual,
        Invalid
    }
}
