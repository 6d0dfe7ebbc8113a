namespace WPFTimeline.ViewModel.CursorClickViewModel
{
	/// <summary>
	/// Kind of a recorded cursor click. The code names no member; the values come from the engine's
	/// click data (CursorClicksLoadedArgs.ClickTypes).
	/// </summary>
	public enum ClickType
	{
	}
}
