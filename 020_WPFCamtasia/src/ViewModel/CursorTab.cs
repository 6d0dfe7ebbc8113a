/*
 * The three cursor tabs: cursor, left click and right click.
 */
namespace WPFCamtasia.ViewModel
{
    public enum CursorTab { Cursor, LeftClick, RightClick }
}
