/*
 * Keeps the Google Drive OAuth token fields in memory and saves or loads them through the
 * credential store behind IWinCred, with the values passed as JSON by ICredentialSerializer. Load
 * reads and decodes one stored entry, Persist encodes and writes it back, and Clear empties the
 * fields and deletes the entry. All three use the single entry name worked out once in the
 * constructor. IsTokenInfoLoaded decides whether the four fields are complete enough to use or to
 * save.
 */
using System;

namespace DrariZo
{
    public class GoogleCredentials
    {
        private const string Version = "2.0";
        private readonly IWinCred _winCred;
        private readonly ICredentialSerializer _credentialSerializer;
        private string _credName;

        public GoogleCredentials(IWinCred winCred, ICredentialSerializer credentialSerializer)
        {
            _winCred = winCred ?? throw new ArgumentNullException(nameof(winCred));
            _credentialSerializer = credentialSerializer ?? throw new ArgumentNullException(nameof(credentialSerializer));

            // The entry name is built once here and reused by every read, write and delete.
            _credName = _winCred.UserCredName("ObsaDex", "Camtasia", "GoogleDrive", Version);
        }

        public string AccessToken { get; set; }
        public DateTime AccessTokenIssueDateUtc { get; set; }
        public string RefreshToken { get; set; }
        public string Scope { get; set; }

        public bool IsTokenInfoLoaded()
        {
            if (string.IsNullOrEmpty(AccessToken))
                return false;
            if (string.IsNullOrEmpty(RefreshToken))
                return false;
            if (string.IsNullOrEmpty(Scope))
                return false;
            // default(DateTime) is DateTime.MinValue, so an issue time that was never set counts
            // as missing.
            if (AccessTokenIssueDateUtc == default(DateTime))
                return false;
            return true;
        }

        public bool Load()
        {
            var credData = _winCred.CredRead(_credName);
            var cred = _credentialSerializer.Deserialize(credData);

            // A missing entry or JSON that cannot be decoded both end here, and the current fields
            // are left unchanged.
            if (cred == null)
            {
                return false;
            }

            AccessToken = cred.AccessToken;
            AccessTokenIssueDateUtc = cred.AccessTokenIssueDateUtc;
            RefreshToken = cred.RefreshToken;
            Scope = cred.Scope;

            // The stored entry is copied in even if it is incomplete, but the result reports
            // whether all four fields are present.
            return IsTokenInfoLoaded();
        }

        public bool Persist()
        {
            // An incomplete token is never written, so the store cannot end up holding a partial
            // record.
            if (!IsTokenInfoLoaded())
            {
                return false;
            }

            var cred = new Credential(AccessToken, AccessTokenIssueDateUtc, RefreshToken, Scope);
            var credData = _credentialSerializer.Serialize(cred);

            if (string.IsNullOrEmpty(credData))
            {
                return false;
            }

            return _winCred.CredWrite(_credName, credData);
        }

        public bool Clear()
        {
            AccessToken = RefreshToken = Scope = string.Empty;
            AccessTokenIssueDateUtc = default(DateTime);
            // The result of the delete is ignored, and Clear returns true whatever the store does.
            _winCred.CredDelete(_credName);

            return true;
        }
    }
}
