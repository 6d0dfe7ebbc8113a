/*
 * Formats a byte count as a localized size string by dividing by 1024 until the value fits the
 * largest unit it can reach.
 */
namespace WPFCommonFiles;

public static class BytesToStringFormatter
{
    public static string GetFormattedBytes(decimal bytes)
    {
        int rankIndex = 0;

        // The loop stops at the last unit, so 3,221,225,472 bytes divides three times to 3 with
        // the gigabytes label, and larger counts stay in gigabytes.
        while (rankIndex < _sizes.Length - 1 && bytes >= 1024)
        {
            bytes /= 1024;
            ++rankIndex;
        }

        return string.Format(WPFElementsRes.Properties.Resources.IDS_File_Size_Format, bytes, _sizes[rankIndex]);
    }

    private static readonly string[] _sizes =
    {
        WPFElementsRes.Properties.Resources.IDS_Bytes,
        WPFElementsRes.Properties.Resources.IDS_Kilobytes,
        WPFElementsRes.Properties.Resources.IDS_Megabytes,
        WPFElementsRes.Properties.Resources.IDS_Gigabytes
    };
}
