/*
 * Media kinds as bit flags, one bit each, so kinds combine with OR; None has no bits set.
 */
using System;

namespace WPFCommonFiles.DataTypes
{
    [Flags]
    public enum MediaTypes
    {
        None = 0x0,
        Audio = 0x1,
        Video = 0x2,
        Image = 0x4,
        Callout = 0x8,
        Group = 0x10,
        Transition = 0x20,
        CaptionObject = 0x40,
        StitchedObject = 0x80,
        Trec = 0x100,
        Placeholder = 0x200
    }
}
