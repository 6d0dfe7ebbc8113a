/*
 * Holds version numbers and product names as compile-time string constants, with composite names
 * built by concatenating them. CurrVersionAsVersion parses CurrVersion into a System.Version on
 * each read, so each access yields a new instance.
 */
using System.Diagnostics.CodeAnalysis;

namespace CurrentVersion
{
  [ExcludeFromCodeCoverage]
  internal static class VersionConstants
  {
    public const string CurrYear = "2020";
    public const string UICurrentMajor = "2020";
    public const string CurrMajor = "20";
    public const string CurrMinor = "0";
    public const string CurrMaint = "3";
    public const string CurrBuildNum = "22309";
    public const string CurrVersion = "20.0.3.22309";
    public const string CurrVersionNoBuild = "20.0.3";
    public const string CurrVersionNumber = "20.0";

    public const string ProductName = "Camtasia";
    public const string CompanyName = "ObsaDex";
    /// <summary>
    /// Gives "ObsaDex Camtasia".
    /// </summary>
    public const string FullProductName = CompanyName + " " + ProductName;
    public const string FullCompanyName = CompanyName + " Corporation";
    public const string ProductNameWithUIMajorVersion = "Camtasia" + " " + UICurrentMajor;
    public const string FullProductNameWithUIMajorVersion = FullProductName + " " + UICurrentMajor;

    /// <summary>
    /// CurrVersion has four dot-separated numeric parts, so 20.0.3.22309 parses to Major 20, Minor
    /// 0, Build 3 and Revision 22309.
    /// </summary>
    public static System.Version CurrVersionAsVersion
    {
      get { return new System.Version(CurrVersion); }
    }
  }
}
