/*
 * Identifies what started an unlock: the user, key polling, a trial, or a key from the server or
 * user.
 */
namespace Identity.Product.UI.Interfaces
{
    public enum UnlockContext
    {
        UserInitiated,
        KeyPolledUserSelected,
        KeyPolledAutomatic,
        Trial,
        UpgradeTrial,
        KeyFromServerAuto,
        KeyFromServerUser,
        KeyProvidedByUser
    }
}
