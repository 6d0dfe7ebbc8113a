/*
 * IProgress implementation that calls its handler directly and synchronously on the reporting
 * thread, with no synchronization context captured.
 */
using System;
namespace SharedManagedTypes.Zip
{
    public class ProgressReport<T> : IProgress<T>
    {
        private readonly Action<T> _handler;
        public ProgressReport(Action<T> handler)
        {
            _handler = handler;
        }
        public void Report(T value)
        {
            _handler(value);
        }
    }
}
