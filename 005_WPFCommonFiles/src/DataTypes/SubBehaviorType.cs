namespace WPFCommonFiles.DataTypes
{
	/// <summary>
	/// Sub-behaviors are types offered by a canned animation property. They are in, center or out.
	/// For example, the Jump And Fall canned animation has types that are relatively more in,
	/// more out and center type of behaviors.
	/// </summary>
	public enum SubBehaviorType
	{
		/// <summary>
		/// InType is zero and is the default sub-behavior.
		/// </summary>
		InType,
		CenterType,
		OutType
	}
}
