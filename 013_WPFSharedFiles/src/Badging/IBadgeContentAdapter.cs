/*
 * Contract that applies a Badge to a host control passed as object; implementations are
 * disposable.
 */
using System;

namespace WPFSharedFiles.Badging
{
    public interface IBadgeContentAdapter : IDisposable
    {
        void Adapt(object badgeHostControl, Badge badge);
    }
}
