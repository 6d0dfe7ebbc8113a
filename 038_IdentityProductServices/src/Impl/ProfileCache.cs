/*
 * Keeps the user profile's cache as an XML file named after the profile's default profile name,
 * inside the product's profile cache folders. Writing goes only to the first folder, restoring
 * reads from the first folder whose file exists, and deleting removes the file from every folder,
 * so copies left in later folders are cleared too.
 */
using System.IO;
using System.Linq;
using Identity.Product.Services.Model;

namespace Identity.Product.Services.Impl
{
    /// <summary>
    /// The product's cached profile: written to its first profile cache folder, restored from the
    /// first folder that holds one.
    /// </summary>
    internal static class ProfileCache
    {
        public static void Write(UserProfile profile, ProductData product)
        {
            var folder = product.ProfileCacheFolders.FirstOrDefault();
            if (folder != null)
            {
                ProfileStorage.Write(profile, FileName(profile, folder));
            }
        }

        public static void Restore(UserProfile profile, ProductData product)
        {
            // Folders are tried in their listed order; when none holds the file, the profile is
            // left as it was.
            var file = product.ProfileCacheFolders.Select(folder => FileName(profile, folder)).FirstOrDefault(File.Exists);
            if (file != null)
            {
                ProfileStorage.Restore(profile, file);
            }
        }

        public static void DeleteProfile(UserProfile profile, ProductData product)
        {
            foreach (var folder in product.ProfileCacheFolders)
            {
                // File.Delete does not throw when the file is absent in an existing folder, so
                // folders without a copy are passed over.
                File.Delete(FileName(profile, folder));
            }
        }

        private static string FileName(UserProfile profile, string folder)
        {
            return Path.Combine(folder, profile.DefaultProfileName + ".xml");
        }
    }
}
