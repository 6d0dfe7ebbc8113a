namespace WPFCommonFiles.DataTypes
{
	/// <summary>
	/// The ways media can be replaced.
	/// </summary>
	public enum ReplaceMediaOptions
	{
		/// <summary>
		/// RippleReplace is zero and is the default replace mode.
		/// </summary>
		RippleReplace,

		ReplaceFromStart,

		ReplaceFromEnd,

		ReplaceWithClipSpeed,
	}
}
