/*
 * Describes one badge: the id its visibility is persisted under, the control shown as the badge,
 * and a type that chooses that control. Changing BadgeType replaces BadgeContent with a new
 * control of the matching kind.
 */
using NeverTranslateNS;
using System;
using System.Windows;

namespace WPFSharedFiles.Badging;

public class Badge : DependencyObject
{
    public static readonly DependencyProperty BadgeIdProperty
      = DependencyProperty.Register("BadgeId", typeof(string), typeof(Badge));

    public static readonly DependencyProperty BadgeContentProperty
      = DependencyProperty.Register("BadgeContent", typeof(object), typeof(Badge));

    public static readonly DependencyProperty BadgeTypeProperty
      = DependencyProperty.Register("BadgeType", typeof(BadgeType), typeof(Badge), new PropertyMetadata(BadgeType.NewBadge, OnBadgeTypeChanged));

    /// <summary>
    /// Filled in by the attaching service with the adapter it created, so that adapter can be
    /// disposed when the badge is replaced; null until then.
    /// </summary>
    public IBadgeContentAdapter Adapter { get; set; } = null;

    public Badge()
    {
        // BadgeType defaults to NewBadge and the change callback does not run for a default value,
        // so the matching content is set here.
        BadgeContent = new Controls.NewBadge();
    }

    public string BadgeId
    {
        get => (string)GetValue(BadgeIdProperty);
        set => SetValue(BadgeIdProperty, value);
    }

    public object BadgeContent
    {
        get => GetValue(BadgeContentProperty);
        set => SetValue(BadgeContentProperty, value);
    }

    /// <summary>
    /// Runs only when the type actually changes, and it overwrites any BadgeContent set before; a
    /// value outside the two handled cases throws.
    /// </summary>
    private static void OnBadgeTypeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (e.NewValue is BadgeType badgeType && d is Badge)
        {
            switch (badgeType)
            {
                case BadgeType.NewBadge:
                    d.SetValue(BadgeContentProperty, new Controls.NewBadge());
                    break;
                case BadgeType.BetaBadge:
                    d.SetValue(BadgeContentProperty, new Controls.BetaBadge());
                    break;
                default:
                    throw new InvalidOperationException(NeverTranslateClass.NeverTranslate($"Unknown BadgeType {badgeType}"));
            }
        }
    }

    public BadgeType BadgeType
    {
        get => (BadgeType)GetValue(BadgeTypeProperty);
        set => SetValue(BadgeTypeProperty, value);
    }
}
