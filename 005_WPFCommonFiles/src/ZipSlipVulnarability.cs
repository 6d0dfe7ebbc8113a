/*
 * Delegate that takes any number of zip file strings and returns a bool.
 */
using System.IO.Compression;

namespace WPFCommonFiles
{
    public delegate bool ValidateZipSlipVulnarabilityFunction(params string[] zipFiles);
}
