/*
 * Targets for an import; ImportToMediaBin takes the implicit value 1.
 */
namespace Zoom.DataTypes
{
    public enum ImportType
    {
        ImportToRev = 0,
        ImportToMediaBin
    }
}
