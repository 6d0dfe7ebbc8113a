namespace WPFCommonFiles.DataTypes
{
	/// <summary>
	/// This enum defines the different possible Callout types.
	/// </summary>
	public enum CalloutType
	{
		/// <summary>
		/// None is zero, the default for an unset callout type.
		/// </summary>
		None,
		SVG,
		Blur,
		Highlighter,
		Highlight = Highlighter,
		Spotlight,
		Pixelate,
		Keystroke,
		RemixCallout,
		RemixLineArrow,
		RemixShape,
	}
}
