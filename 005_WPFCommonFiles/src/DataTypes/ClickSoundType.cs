namespace WPFCommonFiles.DataTypes
{
	/// <summary>
	/// This enum defines the different TML audio effect types.
	/// </summary>
	public enum ClickSoundType
	{
		/// <summary>
		/// Unknown comes last; the two real sounds are 0 and 1.
		/// </summary>
		MouseClick,
		LaptopClick,
		Unknown
	}
}
