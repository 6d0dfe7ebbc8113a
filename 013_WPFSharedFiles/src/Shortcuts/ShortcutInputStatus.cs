/*
 * States of a shortcut assignment: unassigned, waiting for key input, or assigned.
 */
namespace WPFSharedFiles.Shortcuts
{
    public enum ShortcutInputStatus
    {
        Unassigned,
        AwaitingInput,
        Assigned       
    }
}
