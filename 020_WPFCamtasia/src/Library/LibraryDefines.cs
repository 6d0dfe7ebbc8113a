/*
 * Holds shared constants for the asset library: category and folder names, the library format
 * version as both a string and a Version, path and display-name length limits, and FileInfo
 * predicates that sort library files by suffix. Most string values are passed through
 * NeverTranslateClass.NeverTranslate, and DefaultLibrary alone comes from localized resources.
 */
using System;
using System.IO;
using NeverTranslateNS;
using WPFCamtasia.Library.Exceptions;
using WPFElementsRes.Properties;

namespace WPFCamtasia.Library
{
	public static class LibraryDefines
	{
		public const string Library30FolderName = "Library 3.0";
		
		public static string Version
		{
			get
			{
				return NeverTranslateClass.NeverTranslate("4.0");
			}
		}

		public static string CamtasiaLibrariesCategory
		{
			get
			{
				return NeverTranslateClass.NeverTranslate("Camtasia Libraries");
			}
		}

		public static string UserLibrariesCategory
		{
			get
			{
				return NeverTranslateClass.NeverTranslate("User Libraries");
			}
		}

		/// <summary>
		/// Filled once at type initialization from the two category getters above, in that order.
		/// </summary>
		public static string[] LibraryCategories { get; } = { CamtasiaLibrariesCategory, UserLibrariesCategory };

		public static string DefaultCamtasiaLibrary
		{
			get
			{
				return NeverTranslateClass.NeverTranslate("Camtasia 2023");
			}
		}

		public static string TempDirectory
		{
			get
			{
				return NeverTranslateClass.NeverTranslate("Temp");
			}
		}

		public static string DefaultLibrary
		{
			get
			{
				return Resources.IDS_Library_DefaultUserLibrary;
			}
		}

		public const string Library30UpgradedTempLocationDirectory = "UpgradedAssets";

		public static Func<FileInfo, bool> LibpkgMatcher => f => f.FullName.EndsWith(NeverTranslateClass.NeverTranslate(".libpkg"), StringComparison.OrdinalIgnoreCase);

		public static Func<FileInfo, bool> AssetProjMatcher => f => f.FullName.EndsWith(".assetproj", StringComparison.OrdinalIgnoreCase);

		public static Func<FileInfo, bool> BasicInfoMatcher => f => f.FullName.EndsWith(".info.json", StringComparison.OrdinalIgnoreCase);

		/// <summary>
		/// Only ".info.json" files count as mutable, and ImmutableFileMatcher is its negation. So
		/// "Intro.INFO.JSON" is mutable because case is ignored, while "Intro.assetproj" or
		/// "pack.libpkg" is immutable.
		/// </summary>
		public static Func<FileInfo, bool> MutableFileMatcher => BasicInfoMatcher;

		public static Func<FileInfo, bool> ImmutableFileMatcher => f => !MutableFileMatcher.Invoke(f);

		public const string AssetInfoJsonExtension = ".json";

		public const string AssetIdProperty = "Asset Id";

		public const int LIBRARY_MAX_PATH = 255;

		public static int MAX_ASSET_DISPLAY_NAME_LIMIT
		{
			get
			{
				return 50;
			}
		}
		/// <summary>
		/// Evaluates to 248, seven less than LIBRARY_MAX_PATH.
		/// </summary>
		public const int LIBRARY_MAX_DIRECTORY_PATH = LIBRARY_MAX_PATH - 7;

		public static Version MinimumSupportedVersion
		{
			get
			{
				return new Version(3, 0);
			}
		}

		/// <summary>
		/// Matches the Version string "4.0", while MinimumSupportedVersion 3.0 sets the lower
		/// bound.
		/// </summary>
		public static Version CurrentVersion
		{
			get
			{
				return new Version(4, 0);
			}
		}
	}
}
