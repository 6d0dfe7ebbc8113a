/*
 * Contract for reading a window's rectangle and checking a rectangle against monitor bounds.
 */
using System.Windows;

namespace WPFCamtasia.Interfaces
{
	public interface IWindowPosition
	{
		bool CheckPositionWithinMonitor(Rect position);
		Rect GetWindowPosition();
	}
}
