/*
 * Accepts a version only when both versions are present and their major parts match. For example,
 * expected 2.0 accepts 2.7 but rejects 3.0; a null version raises VersionException.
 */
using NeverTranslateNS;
using System;

namespace WPFCamtasia.FileAccessor
{
	public class VersionValidator : IVersionValidator<Version>
	{
		public void Validate(Version validVersion, Version versionToValidate)
		{
			if (validVersion == null || versionToValidate == null)
			{
				throw new VersionException(NeverTranslateClass.NeverTranslate("Version number not found."));
			}
			if (versionToValidate.Major != validVersion.Major)
			{
				throw new VersionException(NeverTranslateClass.NeverTranslate($"Version number {versionToValidate} is unsupported."));
			}
		}
	}
}
