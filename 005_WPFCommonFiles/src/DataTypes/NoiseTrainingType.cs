namespace WPFCommonFiles.DataTypes
{
	/// <summary>
	/// This enum defines the different possible noise training types.
	/// </summary>
	public enum NoiseTrainingType
	{
		/// <summary>
		/// Default is zero, used when no noise profile has been analyzed.
		/// </summary>
		Default,
		Analyzed
	}
}
