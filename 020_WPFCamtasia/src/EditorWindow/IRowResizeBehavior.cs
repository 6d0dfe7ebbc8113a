/*
 * Heights of a top and a bottom grid row that a resize behavior reads and sets.
 */
using System.Windows;

namespace WPFCamtasia.EditorWindow
{
    public interface IRowResizeBehavior
    {
        double TopRowActualHeight { get; }
        double TopRowMinHeight { get; }
        GridLength TopRowHeight { get; set; }

        double BottomRowActualHeight { get; }
        double BottomRowMinHeight { get; }
        GridLength BottomRowHeight { get; set; }
    }
}
