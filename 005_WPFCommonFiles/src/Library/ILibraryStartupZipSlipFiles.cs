using System.Collections.Generic;

namespace WPFCommonFiles.Library
{
    public interface ILibraryStartupZipSlipFiles
    {
        /// <summary>
        /// Files that may take a significant amount of time to delete so we do do it on startup in a different thread to aboid blocking
        /// user access to the app. To avoid unnecessary processing on startup we only do this once but for a longer period of time, >100 days to avoid
        /// small issues that could potentially come up with a timezone change or something. The ILibraryFileCopier checks this when we are writing
        /// libraries to the user data to ensure that the files we want to make sure can be deleted are.
        /// </summary>
        List<string> FoundFiles { get; }
    }
}
