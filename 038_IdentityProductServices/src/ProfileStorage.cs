using System;
using System.IO;
using System.Xml.Serialization;
using Identity.Product.Services.Model;

namespace Identity.Product.Services
{
    /// <summary>
    /// Keeps a user profile in an XML file: the account, user and token (its credentials stay
    /// encrypted); licence and trial state are not stored.
    /// </summary>
    public static class ProfileStorage
    {
        private static readonly XmlSerializer _serializer = new XmlSerializer(typeof(UserProfile));

        public static void Write(UserProfile data, string filename)
        {
            Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(filename)));
            using var stream = File.Create(filename);
            _serializer.Serialize(stream, data);
        }

        /// <summary>
        /// A missing file leaves the profile as it is.
        /// </summary>
        public static void Restore(UserProfile data, string filename)
        {
            if (!File.Exists(filename))
            {
                return;
            }

            using var stream = File.OpenRead(filename);
            data.MemberwiseCopy((UserProfile)_serializer.Deserialize(stream));
        }
    }
}
