/*
 * Thrown by CrashRecovery.Recover when the native recorder cannot rebuild a recording;
 * CrashRecoveryManager catches it and prompts again.
 */
using System;

namespace CamtasiaRecorder.FileManager
{
    public class RecoveryFailedException : Exception
    {
        public RecoveryFailedException()
        {
        }

        public RecoveryFailedException(string message) : base(message)
        {
        }

        public RecoveryFailedException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
