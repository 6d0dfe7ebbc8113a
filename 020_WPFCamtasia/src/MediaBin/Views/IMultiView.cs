namespace WPFCamtasia.MediaBin.Views
{
	/// <summary>
	/// Used on item views to identify classes that want
	/// to use multiple views and change the current view
	/// </summary>
	public interface IMultiView
	{
		/// <summary>
		/// E.g. Timeline, list, etc
		/// </summary>
		/// <param name="key">Unique identifier for the view</param>
		void ChangeView(object key);
	}
}
