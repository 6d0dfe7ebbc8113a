/*
 * Flag set choosing which under-mouse details to fetch; All covers both flags.
 */
using System;

namespace WPFTimeline.AttachedBehaviors
{
    [Flags]
    public enum UnderMouseTargetInfoRetrievalDetails
    {
        RetrieveMediaUnderTarget = 1 << 0,
        RetrieveMediaPosition = 1 << 1,
        All = int.MaxValue
    }
}
