/*
 * Generic base for adapters that attach a badge to a host control of type T: Adapt checks the
 * host's type and hands the typed control to the subclass, and Dispose follows the standard
 * dispose pattern, leaving the cleanup to Dispose(bool).
 */
using NeverTranslateNS;
using System;

namespace WPFSharedFiles.Badging;

public abstract class BadgeContentAdapter<T> : IBadgeContentAdapter
{
    public void Adapt(object badgeHostControl, Badge badge)
    {
        if (badgeHostControl is T)
        {
            T adaptableBadgeContent = (T) badgeHostControl;
            OnAdaptContent(adaptableBadgeContent, badge);
        }
        else
        {
            throw new InvalidOperationException(NeverTranslateClass.NeverTranslate("Expected content type " + typeof(T).Name + " but got " +  badgeHostControl.GetType().Name));
        }
    }

    protected abstract void OnAdaptContent(T badgeHostControl, Badge badge);

    public void Dispose()
    {
        Dispose(true);
        GC.SuppressFinalize(this);
    }

    protected abstract void Dispose(bool disposing);
}
