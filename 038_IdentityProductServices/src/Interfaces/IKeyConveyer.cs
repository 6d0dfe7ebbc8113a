using Identity.Product.Services.Model;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Identity.Product.Services.Interfaces
{
    /// <summary>
    /// Registers and fetches the current user's product keys with the online activation service.
    /// Init must run before the other members.
    /// </summary>
    public interface IKeyConveyor
    {
        /// <summary>
        /// Initialize the mechinery... but not get the keys.... yet
        /// </summary>
        void Init(ProductData product, UserProfile profile);

        /// <summary>
        /// Retrieves the active keys for the currently signed in user
        /// </summary>
        /// <returns>List of keys</returns>
        Task<List<License>> RetrieveKeysAsync();

        /// <summary>
        /// Adds the current key in the UserProfile to the current user
        /// </summary>
        Task SendKeyAsync();

        /// <summary>
        /// Removes the current key in the UserProfile from the currently signed in user
        /// </summary>
        void DeleteKey();
    }
}
