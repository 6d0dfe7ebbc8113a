/*
 * Carries only the collection change action of an items-changed notification, which is set once in
 * the constructor.
 */
using System.Collections.Specialized;

namespace WPFCommonFiles.CustomControls.Virtualization;

internal class ItemContainerManagerItemsChangedEventArgs
{
    public NotifyCollectionChangedAction Action { get; }

    public ItemContainerManagerItemsChangedEventArgs(NotifyCollectionChangedAction action)
    {
        Action = action;
    }
}
