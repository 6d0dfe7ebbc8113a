/*
 * Event data that carries a sign-in error message, set once at construction.
 */
using System;

namespace WPFCommonFiles.Identity
{
    public class SignInErrorEventArgs : EventArgs
    {
        public string Message { get; }

        public SignInErrorEventArgs(string message)
        {
            Message = message;
        }
    }
}
