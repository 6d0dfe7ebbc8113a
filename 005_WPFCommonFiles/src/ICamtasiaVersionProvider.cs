/*
 * Supplies two versions: the Windows supported version and the full version.
 */
using System;

namespace WPFCommonFiles
{
    public interface ICamtasiaVersionProvider
    {
        Version GetWindowsSupportedVersion();
        Version GetFullVersion();
    }
}
