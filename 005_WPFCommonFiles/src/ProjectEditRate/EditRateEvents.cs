namespace WPFCommonFiles.ProjectEditRate {
	/// <summary>
	/// Accepts three parameters: the object calling the delegate, the old edit rate, and the new edit rate
	/// </summary>
	public delegate void EditRateChangedEventHandler(object sender, double oldEditRate, double newEditRate);
}
