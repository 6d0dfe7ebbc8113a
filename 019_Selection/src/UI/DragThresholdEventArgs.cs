using System.Windows;
using System.Windows.Media;

namespace Selection.UI;

/// <summary>
/// This class contains all of the information you'll need to determine where and in which way
/// the mouse is dragging.
/// </summary>
public class DragThresholdEventArgs
{
#region Public Data Members

	/// <summary>
	/// The starting position of the mouse.
	/// </summary>
	public Point DragStartPos;

	/// <summary>
	/// The current position of the mouse.
	/// </summary>
	public Point DragCurPos;

	/// <summary>
	/// The position and path of the mouse, from the start of the drag to now.
	/// </summary>
	public PointCollection DragPoints;

#endregion

#region Constructors

	/// <summary>
	/// Leaves all fields at default, with DragPoints null until assigned.
	/// </summary>
	public DragThresholdEventArgs()
	{

	}

	/// <summary>
	/// The collection is stored by reference, not copied.
	/// </summary>
	public DragThresholdEventArgs(Point dragStartPos, Point dragCurPos, PointCollection dragPoints)
	{
		DragStartPos = dragStartPos;
		DragCurPos = dragCurPos;
		DragPoints = dragPoints;
	}

#endregion
}
