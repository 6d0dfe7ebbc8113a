/*
 * Compile-time version numbers and naming strings, from which composite version strings and
 * display names are assembled by constant concatenation, with a parsed System.Version built on
 * demand.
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
    /// <summary>
    /// Joins the four parts with dots, giving "20.0.3.22309" from the values here.
    /// </summary>
    public const string CurrVersion = CurrMajor + "." + CurrMinor + "." + CurrMaint + "." + CurrBuildNum;
    public const string CurrVersionNoBuild = CurrMajor + "." + CurrMinor + "." + CurrMaint;
    public const string CurrVersionNumber = CurrMajor + "." + CurrMinor;
    public const string ProductName = "Camtasia";
    public const string CompanyName = "ObsaDex";
    public const string FullProductName = CompanyName + " " + ProductName;
    public const string FullCompanyName = CompanyName + " Corporation";
    public const string ProductNameWithUIMajorVersion = ProductName + " " + UICurrentMajor;
    public const string FullProductNameWithUIMajorVersion = FullProductName + " " + UICurrentMajor;
    /// <summary>
    /// Builds a new Version on each access by parsing CurrVersion into major, minor, build and
    /// revision.
    /// </summary>
    public static System.Version CurrVersionAsVersion => new System.Version(CurrVersion);
  }
}
