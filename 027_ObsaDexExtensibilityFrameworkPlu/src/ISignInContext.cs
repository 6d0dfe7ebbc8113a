namespace ObsaDex.ExtensibilityFramework.Plugins
{
    /// <summary>
    /// The host's sign-in as a plug-in sees it: whether the user is signed in, starting a sign-in,
    /// and the credentials of the signed-in user.
    /// </summary>
    /// <typeparam name="TAuthenticationInfo">What the host hands out about the signed-in user.</typeparam>
    public interface ISignInContext<TAuthenticationInfo> : IAppContext
    {
        bool IsSignedIn();

        void LaunchSignIn();

        /// <summary>
        /// Signs the user out and in again, so a fresh authorization replaces the current one.
        /// </summary>
        void ForceReauthorization();

        TAuthenticationInfo GetAuthenticationInfo();
    }
}
