using System.Collections.Generic;

namespace Identity.Product.Services.Model
{
    /// <summary>
    /// Defines what credentials are available to use when authenticating up the user
    /// </summary>
    public class OAuth2Credentials
    {
        /// <summary>
        /// The client identifier
        /// </summary>
        public string ClientIdentifier { get; set; }

        /// <summary>
        /// The client secret key
        /// </summary>
        public string ClientSecretKey { get; set; }

        /// <summary>
        /// Readonly list of scopes
        /// </summary>
        public IList<string> Scopes { get; } = new List<string>();
    }
}
