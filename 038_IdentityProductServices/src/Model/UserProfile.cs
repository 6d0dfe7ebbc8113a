/*
 * Aggregates one user's license, account, token and trial state. Only License, User, Token,
 * HasAccount and KeyPollingDisabled lack XmlIgnore among the properties. IsSignedIn and
 * RefreshableToken re-read the Token's credentials and expiry on every access.
 */
using Identity.Product.UI;
using Routines.Utils;
using System;
using System.Xml.Serialization;

namespace Identity.Product.Services.Model
{
    public sealed class UserProfile
    {
        public readonly string DefaultProfileName = "default";

        [XmlIgnore()]
        public System.Version Version => new System.Version(2, 0);

        public License License { get; set; } = new License();

        public User User { get; set; } = new User();

        public Token Token { get; set; } = new Token();

        [XmlIgnore()]
        public bool IsRegistered { get; set; }

        [XmlIgnore()]
        public LicenseErrorCode LicenseError { get; set; }
        
        [XmlIgnore()]
        public LicenseErrorCode StartupRefreshErrorCode { get; set; }

        [XmlIgnore()]
        public int TrialLength { get; set; }

        [XmlIgnore()]
        public int TrialDaysLeft { get; set; }

        [XmlIgnore()]
        public TrialExtendedEnum TrialExtended { get; set; }

        [XmlIgnore()]
        public int TrialExtensionDays { get; set; }

        /// <summary>
        /// Not registered and no positive days left: unregistered with 0 or fewer days gives true,
        /// while registered gives false whatever the days.
        /// </summary>
        [XmlIgnore()]
        public bool TrialExpired { get { return !(IsRegistered) && !(TrialDaysLeft > 0); } }
        
        [XmlIgnore()]
        public bool TrialIsStarted { get; set; }

        public bool HasAccount { get; set; }

        public bool KeyPollingDisabled { get; set; }

        [XmlIgnore()]
        public Survey Survey { get; set; }
        
        /// <summary>
        /// True only when a refresh token exists and the access token is missing or within Token's
        /// expiry margin.
        /// </summary>
        [XmlIgnore()]
        public bool RefreshableToken
        {
            get =>
                !SecureCredential.IsNullOrEmpty(Token.RefreshToken)
                && (SecureCredential.IsNullOrEmpty(Token.AccessToken)
                    || Token.IsExpired);
        }

        /// <summary>
        /// A live access token, or failing that any refresh token, counts as signed in, so an
        /// expired access token with a refresh token still reports true.
        /// </summary>
        [XmlIgnore()]
        public bool IsSignedIn
        {
            get
            {
                if (!SecureCredential.IsNullOrEmpty(Token.AccessToken) && !Token.IsExpired)
                {
                    return true;
                }
                if (!SecureCredential.IsNullOrEmpty(Token.RefreshToken))
                {
                    return true;
                }

                return false;
            }
        }

        public void OnSignOut()
        {
            Token.Revoke();
        }
        /// <summary>
        /// A null source clears the user and revokes the token in place. Otherwise User is taken by
        /// reference, while Token.Copy copies field by field and keeps the existing refresh token
        /// when the source has none. License and trial fields are not copied.
        /// </summary>
        public void MemberwiseCopy(UserProfile copy)
        {
            if (copy is null)
            {
                User.Clear();
                Token.Revoke();
                return;
            }

            User = copy.User;
            HasAccount = copy.HasAccount;
            Token.Copy(copy.Token);
            KeyPollingDisabled = copy.KeyPollingDisabled;
        }
    }
}
