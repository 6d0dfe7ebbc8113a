namespace WPFCommonFiles.DataTypes
{
	/// <summary>
	/// This enum defines the different possible Property Setters.
	/// </summary>
	public enum PropertySetter
	{
		/// <summary>
		/// SetAtTime is zero and is the default setter.
		/// </summary>
		SetAtTime,
		SetAtAllTimes,
		SetCascading
	}
}
