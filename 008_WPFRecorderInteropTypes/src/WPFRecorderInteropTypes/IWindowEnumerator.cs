/*
 * Yields WindowInformation items, each holding a native handle that its Dispose releases.
 */
using System.Collections.Generic;
using WPFRecorderInteropTypes.DataTypes;

namespace WPFRecorderInteropTypes
{
    public interface IWindowEnumerator
    {
        IEnumerable<WindowInformation> EnumerateWindows();
    }
}
