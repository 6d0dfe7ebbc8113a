/*
 * Event data carrying the item a view should scroll into view.
 */
using System;

namespace WPFCamtasia.MediaBin.Views;

public class RequestScrollIntoViewArgs : EventArgs
{
    public object Item { get; }

    public RequestScrollIntoViewArgs(object item)
    {
        Item = item;
    }
}
