/*
 * Wraps a WindowInformation value in EventArgs so event handlers can receive it.
 */
namespace CamtasiaRecorder.Screen;

using System;
using WPFRecorderInteropTypes.DataTypes;

public class WindowChosenEventArgs : EventArgs
{
	public WindowInformation Window { get; }
	public WindowChosenEventArgs(WindowInformation window)
	{
		this.Window = window;
	}
}
