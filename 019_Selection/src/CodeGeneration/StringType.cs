namespace CodeGeneration;

/// <summary>
/// How strings are marshalled to native code in generated interop.
/// </summary>
public enum StringType
{
    Unicode
}
