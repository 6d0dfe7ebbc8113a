/*
 * Carries the source library, the created library and its name for a library-creation event.
 */
using WPFCommonFiles.Library;
using System;

namespace WPFCamtasia.Library
{
    public class CreateNewLibraryEventArgs : EventArgs
    {
        public AssetViewModel SourceLib { get; set; }
        public AssetViewModel CreatedLib { get; set; }
        public string LibraryName { get; set; }
    }
}
