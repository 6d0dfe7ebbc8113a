/*
 * Phases of a progress report: start, update, end or cancel.
 */
namespace WPFCommonFiles.DataTypes
{ 
    public enum ProgressUpdateType
    {
        Started,
        Update,
        Ended,
        Cancel
    }
}
