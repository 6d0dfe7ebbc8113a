using System;
using System.Collections.Generic;
using System.Linq;
using Identity.Product.Services.Model;

namespace Identity.Product.Services.Impl.Activation;

/// <summary>
/// Splits the keys found in the user's account by the product's major version: a key for this
/// major version or later is valid; older ones, and any whose version or the product's cannot be
/// read, are not. Counterfeit keys are neither.
/// </summary>
internal static class KeyFilterer
{
	public static IReadOnlyCollection<License> ValidKeysForVersion(List<License> keys, string productVersion)
	{
		return (keys ?? new List<License>()).Where(k => !k.IsCounterfeitKey && MajorVersionGtEq(k.ProductVersion, productVersion)).ToList();
	}

	public static License InvalidKeyWithHighestVersion(List<License> keys, string productVersion)
	{
		return (keys ?? new List<License>()).Where(k => !k.IsCounterfeitKey && !MajorVersionGtEq(k.ProductVersion, productVersion)).OrderByDescending(k => Major(k.ProductVersion) ?? -1).FirstOrDefault();
	}

	private static bool MajorVersionGtEq(string version, string than)
	{
		return Major(version) is int major && Major(than) is int thanMajor && major >= thanMajor;
	}

	private static int? Major(string version)
	{
		return Version.TryParse(version, out var parsed) ? parsed.Major : int.TryParse(version, out var major) ? major : null;
	}
}
