/*
 * Holds one LUT name constant; as a const, its value is compiled into each caller.
 */
namespace WPFCommonFiles.LUTs
{
    public static class LUTDefines
    {
        public const string DefaultFileName1 = "Enhance Contrast (Default)";
    }
}
