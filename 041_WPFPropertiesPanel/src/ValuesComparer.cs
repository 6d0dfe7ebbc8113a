/*
 * Treats two doubles as close enough when they format to identical text with a numeric format
 * built from decimalPlaces, so equality follows rounding rather than a tolerance.
 */
using NeverTranslateNS;

namespace WPFPropertiesPanel
{
    public static class ValuesComparer
    {
        public static bool AreValuesCloseEnough(double value1, double value2, int decimalPlaces = 0)
        {
            string format = NeverTranslateClass.NeverTranslate("{0:N") + decimalPlaces.ToString() + NeverTranslateClass.NeverTranslate("}");
            string s1 = string.Format(format, value1);
            string s2 = string.Format(format, value2);
            return s1 == s2;
        }
    }
}
