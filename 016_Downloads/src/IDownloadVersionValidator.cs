/*
 * Declares one contract that takes a required Version and returns a yes-or-no answer.
 */
using System;

namespace Downloads
{
    public interface IDownloadVersionValidator
    {
        bool ValidateVersion(Version downloadRequiredVersion);
    }
}
