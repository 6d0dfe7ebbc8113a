/*
 * Event data carrying one index, fixed in the constructor, to scroll into view.
 */
using System;

namespace WPFCommonFiles.EventArguments
{
    public class RequestScrollIndexIntoViewArgs : EventArgs
    {
        public int Index { get; }

        public RequestScrollIndexIntoViewArgs(int index)
        {
            Index = index;
        }
    }
}
