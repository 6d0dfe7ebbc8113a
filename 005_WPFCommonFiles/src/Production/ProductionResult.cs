/*
 * Three outcomes; Fail is the zero value, so a default ProductionResult reads as Fail.
 */
namespace WPFCommonFiles.Production;

public enum ProductionResult
{
    Fail,
    Success,
    Cancel
}
