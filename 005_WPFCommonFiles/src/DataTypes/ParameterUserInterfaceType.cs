namespace WPFCommonFiles.DataTypes
{
	/// <summary>
	/// This enum defines the different possible TML canned animation parameter user interface hints.
	/// </summary>
	public enum ParameterUserInterfaceType
	{
		/// <summary>
		/// Unspecified is zero, so a parameter without a hint reads as unspecified.
		/// </summary>
		UIType_Unspecified,
		UIType_Slider,
		UIType_Directional,
		UIType_Checkbox,
		UIType_Movement,
	}
}
