/*
 * Holds a user's identity fields, with explicit JSON names for Newtonsoft.Json; ProfileName has no
 * attribute, so it serializes under its own property name.
 */
using Newtonsoft.Json;

namespace Identity.Product.Services.Model
{
    /// <summary>
    /// This is the model of a User
    /// </summary>
    public sealed class User
    {
        /// <summary>
        /// Could be different from the users email address
        /// </summary>
        public string ProfileName { get; set; }

        [JsonProperty("displayName")]
        public string DisplayName { get; set; }

        [JsonProperty("_firstName")]
        public string FirstName { get; set; }

        [JsonProperty("_lastName")]
        public string LastName { get; set; }

        [JsonProperty("_email")]
        public string EmailAddress { get; set; }

        [JsonProperty("profileImageUrl")]
        public string ProfilePictureUrl { get; set; }

        /// <summary>
        /// True when either ProfileName or DisplayName is null or empty; email, first and last
        /// names and picture URL play no part.
        /// </summary>
        public bool Incomplete()
        {
            return string.IsNullOrEmpty(this.ProfileName) || string.IsNullOrEmpty(this.DisplayName);
        }

        /// <summary>
        /// Sets every field to an empty string rather than null, and Incomplete treats both the
        /// same way, so a cleared user counts as incomplete.
        /// </summary>
        public void Clear()
        {
            DisplayName = string.Empty;
            EmailAddress = string.Empty;
            FirstName = string.Empty;
            LastName = string.Empty;
            ProfileName = string.Empty;
            ProfilePictureUrl = string.Empty;
        }
    }
}
