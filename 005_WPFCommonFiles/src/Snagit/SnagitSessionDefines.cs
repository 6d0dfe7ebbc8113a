/*
 * Holds the minimum required editor version, which is parsed into a new Version object on every
 * read.
 */
using System;

namespace WPFCommonFiles.Snagit
{
    public static class SnagitSessionDefines
    {
        private const string RequiredSnagitVersionStr = "2025.2.0";
        public static Version RequiredSnagitVersion => new(RequiredSnagitVersionStr);
    }
}
