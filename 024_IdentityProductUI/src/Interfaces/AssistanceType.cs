/*
 * Selects which help topic GetHelpLink returns a link for.
 */
namespace Identity.Product.UI.Interfaces
{
    public enum AssistanceType
    {
        EnteringKey,
        Uninstalling
    }
}
