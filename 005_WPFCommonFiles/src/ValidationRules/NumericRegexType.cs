/*
 * Four numeric formats, signed or unsigned and integer or float; IntRegex is the default.
 */
namespace WPFCommonFiles.ValidationRules;

public enum NumericRegexType
{
    IntRegex,
    UnsignedIntRegex,
    FloatRegex,
    UnsignedFloatRegex
}
