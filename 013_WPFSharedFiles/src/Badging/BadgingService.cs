/*
 * Provides the Badge attached property: assigning a Badge to a supported control picks a factory
 * by the control's type, creates a new adapter, records it on the badge and lets it wrap the
 * control, and replacing the badge disposes the previous adapter first. BadgeRepository must be
 * set before any badge is attached, because the factories pass it to the adapter constructors.
 */
using NeverTranslateNS;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace WPFSharedFiles.Badging;

public static class BadgingService
{
    public static IBadgeRepository BadgeRepository { get; set; } = null;

    public static readonly DependencyProperty BadgeProperty =
        DependencyProperty.RegisterAttached(NeverTranslateClass.NeverTranslate("Badge"), typeof(Badge), typeof(BadgedContent), new PropertyMetadata(OnBadgeChanged));

    /// <summary>
    /// Keys are matched by assignability, so subclasses of MenuItem or Button use the same factory;
    /// each attachment gets its own adapter instance.
    /// </summary>
    private static readonly Dictionary<Type, Func<IBadgeContentAdapter>> _badgeAdapterTable = new Dictionary<Type, Func<IBadgeContentAdapter>>()
  {
      { typeof(MenuItem), () => new MenuItemBadgeAdapter(BadgeRepository)},
      { typeof(Button), () => new ButtonBadgeAdapter(BadgeRepository)},
  };

    private static void OnBadgeChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
    {
        if (e.OldValue is not null)
        {
            if (e.OldValue is Badge oldBadge)
            {
                oldBadge.Adapter?.Dispose();
            }
        }

        if (e.NewValue is Badge badge)
        {
            // BadgeId has to be set on the badge before it is assigned, since visibility is
            // persisted under that id.
            if (string.IsNullOrEmpty(badge.BadgeId))
            {
                throw new InvalidOperationException(NeverTranslateClass.NeverTranslate("The badge must have an ID for persisting its state (on object " + d.GetType().FullName + ")"));
            }

            // For a control deriving from Button, typeof(Button).IsAssignableFrom returns true and
            // the Button factory is chosen.
            var dType = _badgeAdapterTable.Keys.FirstOrDefault(k => k.IsAssignableFrom(d.GetType()));
            if (dType == null)
            {
                throw new NotSupportedException(NeverTranslateClass.NeverTranslate("Tried to set a badge on " + d.GetType().FullName + " which is not supported"));
            }
            var adapter = _badgeAdapterTable[dType]();
            badge.Adapter = adapter;
            adapter.Adapt(d, badge);
        }
    }

    public static Badge GetBadge(DependencyObject d)
    {
        return (Badge) d.GetValue(BadgeProperty);
    }

    public static void SetBadge(DependencyObject d, Badge value)
    {
        d.SetValue(BadgeProperty, value);
    }
}
