/*
 * Links sign-in between layers: a handler method that matches sign-in events, plus three events
 * whose args cover sign-in, signed-in state and access tokens.
 */
using System;
using WPFCommonFiles.Identity;

namespace WPFCommonFiles.Interfaces
{
    public interface IIdentityGate
    {
        void IdentitySignedInHandler(object sender, SignedInEventArgs eventArgs);
        event EventHandler<EventArgs> IdentitySignIn;
        event EventHandler<IdentityIsSignedInEventArgs> IdentityIsSignedIn;
        event EventHandler<IdentityGetAccessTokenEventArgs> IdentityGetAccessToken;
    }
}
