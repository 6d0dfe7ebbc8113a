namespace WPFTimeline.TimelineUI
{
	/// <summary>
	/// A user control that displays an image;
	/// used as a cursor
	/// </summary>
	public partial class CursorImageObject : System.Windows.Controls.UserControl
	{
		#region constructor
		public CursorImageObject()
		{
			// Loads the markup-defined look; without it the control shows nothing.
			InitializeComponent();
		}
		#endregion constructor
	}

}
