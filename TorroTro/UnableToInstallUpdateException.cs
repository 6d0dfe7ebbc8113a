/*
 * Thrown by the updater when a downloaded update cannot be started.
 */
using System;

namespace TorroTro
{
    public class UnableToInstallUpdateException : Exception
    {
        public UnableToInstallUpdateException(string message) : base(message)
        {
        }
    }
}
