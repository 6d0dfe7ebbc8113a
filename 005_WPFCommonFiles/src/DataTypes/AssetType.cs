namespace WPFCommonFiles.DataTypes
{
	/// <summary>
	/// This enum defines the different possible media types.
	/// Each media type has its own behavior within the library.
	/// </summary>
	public enum AssetType
	{
		/// <summary>
		/// atUnknown is zero, so it is what a default-initialized value holds.
		/// </summary>
		atUnknown,
		atVideo,
		atAudio,
		atImage,
		atCallout,
		atGroup,
		atMultipleMedia,
		atEmpty,
	}
}
