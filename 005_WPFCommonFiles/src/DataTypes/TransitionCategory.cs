namespace WPFCommonFiles.DataTypes
{
	/// <summary>
	/// This enum defines the categories of transitions.
	/// </summary>
	public enum TransitionCategory
	{
		/// <summary>
		/// All is zero, the default filter; None is kept last.
		/// </summary>
		All,
		Fades,
		Movement,
		Objects,
		Stylized,
		Wipes,
		None
	}
}
