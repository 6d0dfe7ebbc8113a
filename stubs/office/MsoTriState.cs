// Stand-in for the Office core interop: the Office tri-state flag.
namespace Microsoft.Office.Core
{
    /// <summary>
    /// An Office yes/no flag; true is -1 as in the Office object model.
    /// </summary>
    public enum MsoTriState
    {
        msoTrue = -1,
        msoFalse = 0
    }
}
