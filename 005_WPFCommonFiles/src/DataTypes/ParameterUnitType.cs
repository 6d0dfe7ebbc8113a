namespace WPFCommonFiles.DataTypes
{
	/// <summary>
	/// The type of units of a Parameter.
	/// </summary>
	public enum ParameterUnitType
	{
		/// <summary>
		/// None is zero; Unknown is kept separate from None.
		/// </summary>
		None,
		Percentage,
		Seconds,
		Radians,
		Unknown
	}
}
