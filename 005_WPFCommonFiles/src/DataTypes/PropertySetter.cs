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
		SetCascading,
		/// <summary>
		/// The setters the properties panel writes with: regular, or cleaning up the animations of the
		/// property (all of them, or all but the callout's text, arrow and shape ones).
		/// </summary>
		RegularPropertySetter,
		PropertySetterWithAnimationsCleanup,
		PropertySetterWithTextArrowShapeAnimationsCleanup
	}
}
