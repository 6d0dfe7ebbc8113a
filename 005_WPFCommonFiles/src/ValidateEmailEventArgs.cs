using System;
using InteropDependencies;
namespace WPFCommonFiles
{
    /// <summary>
    /// Event args for validating an email
    /// </summary>
    public class ValidateEmailEventArgs : EventArgs
    {
        /// <summary>
        /// The email being validated
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Flag to return if we can sign in with the email
        /// </summary>
        public bool IsValid { get; set; }
    }
}
