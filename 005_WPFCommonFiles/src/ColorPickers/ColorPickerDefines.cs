/*
 * Fixed values for the color picker: a data version, and the file and folder names used for saved
 * colors.
 */
namespace WPFCommonFiles.ColorPickers;

using System;
using System.Diagnostics.CodeAnalysis;

[ExcludeFromCodeCoverage]
public static class ColorPickerDefines
{
    public static Version Version => new Version(1, 0, 0);

    public static string MyColorsDataFile => "myColorsData.json";

    public static string MyColorsDataFolder => "MyColors";
}
