/*
 * Lists the two badge kinds, NewBadge and BetaBadge.
 */
namespace WPFSharedFiles.Badging
{
    public enum BadgeType
    {
        NewBadge,
        BetaBadge
    }
}
