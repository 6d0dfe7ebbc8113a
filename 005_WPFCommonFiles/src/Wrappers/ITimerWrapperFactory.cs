/*
 * Creates timer wrappers whose tick interval is fixed when they are created.
 */
using System;

namespace WPFCommonFiles.Wrappers
{
    public interface ITimerWrapperFactory
    {
        ITimerWrapper Create(TimeSpan interval);
    }
}
