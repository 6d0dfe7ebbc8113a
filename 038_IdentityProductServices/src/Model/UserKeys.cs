using System.Collections.Generic;

namespace Identity.Product.Services.Model
{
    /// <summary>
    /// This is a collection of keyItems that is specific to a user and should use
    /// the KeyItem from the endpoint to get the valid key
    /// </summary>
    public class UserKeys : List<ProductKey>
    {
        /// <summary>
        /// The id of the user that this belongs to
        /// </summary>
        public string ObsaDexId { get; set; }
    }
}
