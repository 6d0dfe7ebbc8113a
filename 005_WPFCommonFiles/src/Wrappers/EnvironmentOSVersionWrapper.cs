/*
 * Puts Environment.OSVersion behind an interface so that callers can substitute the OS version
 * they check against.
 */
using System;

namespace WPFCommonFiles.Wrappers
{
	public interface IEnvironmentOSVersionWrapper
	{
		Version GetOSVersion();
	}

	public class EnvironmentOSVersionWrapper : IEnvironmentOSVersionWrapper
	{
		public static Version Windows10CreatorsUpdateVersion => new Version(10, 0, 15063);

		public Version GetOSVersion() => Environment.OSVersion.Version;
	}
}
