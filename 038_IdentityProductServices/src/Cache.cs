/*
 * Forwards writing and restoring a user profile under a given file name to ProfileStorage, adding
 * no logic of its own.
 */
using System;
using System.Xml.Serialization;
using Identity.Product.Services.Model;

namespace Identity.Product.Services
{
    public static class Cache
    {
        public static void Write(UserProfile data, String filename)
        {
            ProfileStorage.Write(data, filename);
        }
    
        public static void Restore(UserProfile data, String filename)
        {
            ProfileStorage.Restore(data, filename);
        }

    }
}
