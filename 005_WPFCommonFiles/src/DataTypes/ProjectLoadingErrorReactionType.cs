/*
 * What follow-up a project loading error needs from the caller.
 */
namespace WPFCommonFiles.DataTypes
{
    public enum ProjectLoadingErrorReactionType
    {
       NoActionNeeded,
       NeedToDismissProgressDlg, 
       MsgBoxHasBeenHandled   
    }
}
