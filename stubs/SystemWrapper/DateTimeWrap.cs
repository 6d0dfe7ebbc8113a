// Stands in for SystemWrapper.DateTimeWrap of the SystemWrapper package (assembly SystemWrapper).
using System;
using SystemInterface;

namespace SystemWrapper
{
    /// <summary>
    /// Wraps a System.DateTime; a new instance holds DateTime.MinValue.
    /// </summary>
    public class DateTimeWrap : IDateTime
    {
        public DateTimeWrap()
            : this(DateTime.MinValue)
        {
        }

        public DateTimeWrap(DateTime dateTime)
        {
            DateTimeInstance = dateTime;
        }

        public DateTime DateTimeInstance { get; }

        public IDateTime Now => new DateTimeWrap(DateTime.Now);

        public bool TryParse(string s, out IDateTime result)
        {
            var parsed = DateTime.TryParse(s, out var dateTime);
            result = new DateTimeWrap(dateTime);
            return parsed;
        }
    }
}
