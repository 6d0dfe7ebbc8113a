using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Identity.Product.Services.Model;

namespace Identity.Product.Services.Impl.Activation;

/// <summary>
/// Splits the keys found in the user's account by the major version of the running product: a
/// key for this major version or later is valid; older ones are not.
/// </summary>
internal static class KeyFilterer
{
	public static IReadOnlyCollection<License> ValidKeysForVersion(List<License> keys)
	{
		return (keys ?? new List<License>()).Where(k => !k.IsCounterfeitKey && Major(k.ProductVersion) >= CurrentMajor).ToList();
	}

	public static License InvalidKeyWithHighestVersion(List<License> keys)
	{
		return (keys ?? new List<License>()).Where(k => !k.IsCounterfeitKey && Major(k.ProductVersion) < CurrentMajor).OrderByDescending(k => Major(k.ProductVersion)).FirstOrDefault();
	}

	private static int CurrentMajor => (Assembly.GetEntryAssembly() ?? Assembly.GetExecutingAssembly()).GetName().Version?.Major ?? 0;

	private static int Major(string version)
	{
		return Version.TryParse(version, out var parsed) ? parsed.Major : int.TryParse(version, out var major) ? major : -1;
	}
}
