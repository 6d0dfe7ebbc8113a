/*
 * Converts a Credential to and from JSON text with Newtonsoft.Json. It reports failure by
 * returning a value instead of throwing: an empty string from Serialize, null from Deserialize.
 */
using Newtonsoft.Json;
using System;

namespace DrariZo
{
    public class CredentialSerializer : ICredentialSerializer
    {
        public string Serialize(Credential credential)
        {
            if (credential == null)
            {
                // An empty result means serialization failed, and GoogleCredentials.Persist then
                // writes nothing.
                return string.Empty;
            }

            try
            {
                return JsonConvert.SerializeObject(credential);
            }
            catch (Exception)
            {
                return string.Empty;
            }
        }

        public Credential Deserialize(string jsonData)
        {
            try
            {
                return JsonConvert.DeserializeObject<Credential>(jsonData);
            }
            catch (Exception)
            {
                // Bad or unreadable JSON gives null, which GoogleCredentials.Load treats as no
                // saved token.
                return null;
            }
        }
    }
}
