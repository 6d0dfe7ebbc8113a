using System;
using System.Runtime.Serialization;

namespace WPFCamtasia.Helpers
{
    /// <summary>
    ///     Thrown when attempting to set a hotkey that has been blacklisted.
    /// </summary>
    [Serializable]
    public class DangerousHotkeyException : Exception
    {
        /// <summary>
        /// Standard exception constructor set, including the serialization constructor required for
        /// the Serializable attribute.
        /// </summary>
        public DangerousHotkeyException()
        {
        }

        public DangerousHotkeyException(string message) : base(message)
        {
        }

        public DangerousHotkeyException(string message, Exception inner) : base(message, inner)
        {
        }

        protected DangerousHotkeyException(
            SerializationInfo info,
            StreamingContext context) : base(info, context)
        {
        }
    }
}
