using Routines.Utils;
using System;

namespace Identity.Product.Services.Model
{
    public sealed class Token
    {
        /// <summary>
        /// This is a buffer in seconds to consider the token invalid before it actually is.
        /// </summary>
        /// <remarks>
        /// This is used to preemptively determine that a token will expire soon, so the token
        /// should be refreshed proactively. During the expiration time checking, there is a
        /// chance the validity check occurs at 10 seconds before expiration. However,
        /// with network latency, the operation might not happen until after expiration.
        /// This buffer prevents that situation.
        /// </remarks>
        private const int PreemptiveExpirationMargin = 60;

        public SecureCredential AccessToken { get; set; }

        public SecureCredential RefreshToken { get; set; }

        public DateTime CreationTime { get; set; }

        /// <summary>
        /// how long, in seconds, until the access token expires
        /// </summary>
        public int ExpiresIn { get; set; }

        public string Scope { get; set; }

        public string TokenType { get; set; }

        public string ObsaDexId { get; set; }

        public bool IsActivated { get; set; }


        /// <summary>
        /// Is token still valid
        /// </summary>
        public bool IsExpired
        {
            // The token counts as expired 60 seconds early. With ExpiresIn = 3600, it is expired
            // from 3540 seconds after CreationTime. When ExpiresIn is 60 or less, it is expired
            // immediately. Both times are local time, so CreationTime must be set from
            // DateTime.Now.
            get { return DateTime.Now - CreationTime >= TimeSpan.FromSeconds((long)ExpiresIn - PreemptiveExpirationMargin); }
        }

        /// <summary>
        /// Clears out all data from the token 
        /// </summary>
        public void Revoke()
        {
            // Credentials are disposed before they are dropped. CreationTime, Scope and TokenType
            // are left as they are.
            AccessToken?.Dispose();
            AccessToken = null; 
            RefreshToken?.Dispose();
            RefreshToken = null; 
            ExpiresIn = default;
            ObsaDexId = string.Empty;
            IsActivated = false;
        }

        public void Copy(Token tokenCopy)
        {
            if (tokenCopy == null)
            {
                Revoke();
                return;
            }
            // The source's credential objects are shared, not duplicated. Revoking or disposing
            // either token afterwards affects both.
            AccessToken = tokenCopy.AccessToken;
            CreationTime = tokenCopy.CreationTime;
            ExpiresIn = tokenCopy.ExpiresIn;
            Scope = tokenCopy.Scope;
            TokenType = tokenCopy.TokenType;
            //Token for client credentials don't have refresh tokens.
            if (!SecureCredential.IsNullOrEmpty(tokenCopy.RefreshToken))
            {
                RefreshToken = tokenCopy.RefreshToken;
            }
            // An empty id in the source keeps the id already held.
            if (!string.IsNullOrEmpty(tokenCopy.ObsaDexId)) // ObsaDexId is not reliably sent currently. 
            {
                ObsaDexId = tokenCopy.ObsaDexId;
            }
            IsActivated = tokenCopy.IsActivated;

        }
    }
}
