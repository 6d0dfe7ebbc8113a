/*
 * Wraps a menu item's header in a BadgedContent when OnAdaptContent runs, keeps the badge's
 * visibility in step with the repository's BadgeVisibilityChanged events, and records a dismissal
 * in the repository when the item is clicked. Dispose puts the original header back and stops
 * listening for clicks.
 */
using System;
using System.Windows.Controls;

namespace WPFSharedFiles.Badging;

/// <summary>
/// The menu item's counterpart of <see cref="ButtonBadgeAdapter"/>: the item's header moves inside a
/// BadgedContent, and the first click dismisses the badge for the current user.
/// </summary>
public class MenuItemBadgeAdapter : BadgeContentAdapter<MenuItem>
{
    private readonly IBadgeRepository _badgeRepository = null;
    private MenuItem _menuItem = null;
    private Badge _badge = null;
    private BadgedContent _badgedContent = null;

    public MenuItemBadgeAdapter(IBadgeRepository badgeRepository)
    {
        _badgeRepository = badgeRepository ?? throw new ArgumentNullException(nameof(badgeRepository));
        _badgeRepository.BadgeVisibilityChanged += OnBadgeVisibilityChanged;
    }

    private void OnBadgeVisibilityChanged(object sender, BadgeVisiblityChangedEventArgs e)
    {
        // Events for other badges, or events that arrive before OnAdaptContent has set _badge, are
        // ignored; the visibility is read back from the repository rather than taken from the
        // event.
        if (_badge is not null && _badge.BadgeId == e.BadgeID)
        {
            _badgedContent.IsBadgeVisible = _badgeRepository.GetIsBadgeVisible(_badge.BadgeId);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (_menuItem is not null)
        {
            _menuItem.Header = _badgedContent.Content;
            _menuItem.Click -= MenuItem_Click;
        }
    }

    protected override void OnAdaptContent(MenuItem badgeHostControl, Badge badge)
    {
        _menuItem = badgeHostControl;
        _badge = badge;
        _badgedContent = new BadgedContent { BadgeContent = badge.BadgeContent, Content = badgeHostControl.Header };
        badgeHostControl.Header = _badgedContent;
        badgeHostControl.Click += MenuItem_Click;
    }

    private void MenuItem_Click(object sender, System.Windows.RoutedEventArgs e)
    {
        // Each click repeats both steps. The local flag is set directly, so the badge hides
        // without waiting for any repository event.
        _badgedContent.IsBadgeVisible = false;
        _badgeRepository.SetIsBadgeVisible(_badge.BadgeId, false);
    }
}
