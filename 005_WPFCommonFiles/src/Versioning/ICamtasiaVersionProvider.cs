/*
 * Returns two System.Version values: an asset compatibility version and a full version.
 */
using System;

namespace WPFCommonFiles.Versioning;

public interface ICamtasiaVersionProvider
{
    Version GetAssetCompatibilityVersion();

    Version GetFullVersion();
}
