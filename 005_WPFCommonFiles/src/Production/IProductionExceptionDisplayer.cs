/*
 * Displays a ProductionException and returns a bool.
 */
namespace WPFCommonFiles.Production
{
    public interface IProductionExceptionDisplayer
    {
        bool DisplayException(ProductionException e);
    }
}
