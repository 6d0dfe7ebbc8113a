/*
 * Badges a Button by replacing its content with a BadgedContent that wraps the original content,
 * hides the badge and persists that on click, and follows repository change events for the same id
 * so every control sharing the id updates. Dispose puts the original content back and detaches the
 * click handler.
 */
using NeverTranslateNS;
using System;
using System.Windows.Controls;

namespace WPFSharedFiles.Badging;

public class ButtonBadgeAdapter : BadgeContentAdapter<Button>
{
    private readonly IBadgeRepository _badgeRepository = null;
    private Button _button = null;
    private Badge _badge = null;
    private BadgedContent _badgedContent = null;

    public ButtonBadgeAdapter(IBadgeRepository badgeRepository)
    {
        _badgeRepository = badgeRepository ?? throw new ArgumentNullException(nameof(badgeRepository));
        _badgeRepository.BadgeVisibilityChanged += OnBadgeVisibilityChanged;
    }
    /// <summary>
    /// Events arriving before the adapter has been applied to a button are ignored.
    /// </summary>
    private void OnBadgeVisibilityChanged(object sender, BadgeVisiblityChangedEventArgs e)
    {
        if (_badge is null)
        {
            return;
        }
        if (_badge.BadgeId == e.BadgeID)
        {
            _badgedContent.IsBadgeVisible = _badgeRepository.GetIsBadgeVisible(_badge.BadgeId);
        }
    }

    protected override void Dispose(bool disposing)
    {
        if (_button is not null)
        {
            _button.Content = _badgedContent.Content;
            _button.Click -= Button_Click;
        }
    }

    protected override void OnAdaptContent(Button badgeHostControl, Badge badge)
    {
        _button = badgeHostControl;
        _badge = badge;

        _badgedContent = new BadgedContent { BadgeContent = badge.BadgeContent, Content = badgeHostControl.Content };
        badgeHostControl.Content = _badgedContent;

        badgeHostControl.Click += Button_Click;
    }

    private void Button_Click(object sender, System.Windows.RoutedEventArgs e)
    {
        // Hidden locally first; the repository write then raises the change event, and the handler
        // rereads false for this id.
        _badgedContent.IsBadgeVisible = false;
        _badgeRepository.SetIsBadgeVisible(_badge.BadgeId, false);
    }
}
