/*
 * Stores badge visibility keyed by badge id and raises an event whenever a badge's visibility
 * changes.
 */
using System;

namespace WPFSharedFiles.Badging
{
    public interface IBadgeRepository
    {
        event EventHandler<BadgeVisiblityChangedEventArgs> BadgeVisibilityChanged;

        bool GetIsBadgeVisible(string badgeId);
        void SetIsBadgeVisible(string badgeId, bool isBadgeVisible);
    }
}
