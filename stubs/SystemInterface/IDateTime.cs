// Stands in for SystemInterface.IDateTime of the SystemWrapper package (assembly SystemInterface).
using System;

namespace SystemInterface
{
    /// <summary>
    /// A date and time, and the static DateTime members that make one.
    /// </summary>
    public interface IDateTime
    {
        DateTime DateTimeInstance { get; }

        IDateTime Now { get; }

        bool TryParse(string s, out IDateTime result);
    }
}
