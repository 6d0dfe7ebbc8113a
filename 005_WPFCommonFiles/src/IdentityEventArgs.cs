using System;
using InteropDependencies;
namespace WPFCommonFiles
{
    /// <summary>
    /// Event args for the GetAccessToken command
    /// </summary>
    public class IdentityGetAccessTokenEventArgs : EventArgs
    {
        /// <summary>
        /// The access token that can be passed to Camtasia online services
        /// </summary>
        public string AccessToken { get; set; }
    }

    /// <summary>
    /// Event args for the IsSignedIn command
    /// </summary>
    public class IdentityIsSignedInEventArgs : EventArgs
    {
        /// <summary>
        /// Whether the user is signed in or not.
        /// </summary>
        public bool IsSignedIn { get; set; }
    }
}
