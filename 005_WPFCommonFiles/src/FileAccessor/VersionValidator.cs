/*
 * Checks that a file's version is compatible with an expected one by comparing major numbers only,
 * and throws VersionException when either version is null.
 */
using System;
using WPFCommonFiles.FileAccessor;
using WPFCommonFiles.Interfaces;
using NeverTranslateNS;
using ObsaDex.Logging;


namespace WPFCommonFiles.FileAccessor
{
    public class VersionValidator :IVersionValidator<Version>
    {

        public void Validate(Version validVersion, Version versionToValidate)
        {
            if (validVersion == null || versionToValidate == null)
            {
                throw new VersionException(NeverTranslateClass.NeverTranslate("Version number not found."));
            }

            // Minor and build numbers may differ freely: an expected 2.0 accepts 2.5 but rejects
            // 3.0 or 1.9.
            if (versionToValidate.Major != validVersion.Major)
            {
                throw new VersionException(
                    $"Version number {versionToValidate} is unsupported.".NeverTranslate());
            }
        }
    }
}
