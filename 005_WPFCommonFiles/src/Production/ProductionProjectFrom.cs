/*
 * Three origins; FromEditor is the zero value and so the default.
 */
namespace WPFCommonFiles.Production;

public enum ProductionProjectFrom
{
    FromEditor,
    FromBridge,
    FromCommandLine
}
