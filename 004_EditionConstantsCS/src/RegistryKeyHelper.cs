/*
 * Reads and sets a boolean first-run flag under a registry subkey built from a fixed path
 * template, using only the IRegistryKey wrapper passed in; a denied or missing subkey reads as
 * false, and the write is skipped.
 */
using Microsoft.Win32;
using System.Security;

namespace EditionConstantsCS
{
	public static class RegistryKeyHelper
	{
		/// <summary>
		/// The first argument fills both {0} segments and the second fills both {1} segments before
		/// ".0", so version "24" gives two "24.0" segments.
		/// </summary>
		private const string _regBase = @"SOFTWARE\ObsaDex\{0}\{1}.0\{0}\{1}.0";
		private const string _hasShownFirstRunWebPageKey = "HasShownFirstRunWebPage";

		public static bool HasShownFirstRunWebPage(IRegistryKey registryKeyWrapper)
		{
			IRegistryKey camtasiaStudioRegistryKey;
			try
			{
				camtasiaStudioRegistryKey = registryKeyWrapper.OpenSubKey(string.Format(_regBase, "Camtasia Studio", "24"), false);
			}
			catch (SecurityException)
			{
				return false;
			}

			if (camtasiaStudioRegistryKey == null)
			{
				return false;
			}

			// An absent value yields the default false, and Convert.ToBoolean turns whatever
			// object is stored into a bool.
			bool hasShownWebPage = System.Convert.ToBoolean(camtasiaStudioRegistryKey.GetValue(_hasShownFirstRunWebPageKey, false));
			camtasiaStudioRegistryKey.Close();
			return hasShownWebPage;
		}

		public static void MarkFirstRunWebPageAsShown(IRegistryKey registryKeyWrapper)
		{
			IRegistryKey camtasiaStudioRegistryKey;
			try
			{
				camtasiaStudioRegistryKey = registryKeyWrapper.OpenSubKey(string.Format(_regBase, "Camtasia Studio", "24"), true);
			}
			catch (SecurityException)
			{
				return;
			}

			if (camtasiaStudioRegistryKey == null)
			{
				return;
			}

			camtasiaStudioRegistryKey.SetValue(_hasShownFirstRunWebPageKey, true);
		}
	}
}
