/*
 * Exposes a list of file names found during library startup.
 */
using System.Collections.Generic;

namespace WPFCamtasia
{
    public interface ILibraryStartupZipSlipFiles
    {
        List<string> FoundFiles { get; }
    }
}
