namespace WPFCommonFiles.DataTypes
{
	/// <summary>
	/// Represents known (not all currently) callouts styles from v10 used in preset imports
	/// </summary>
	public enum LegacyCalloutStyle
	{
		/// <summary>
		/// Plain style
		/// </summary>
		Plain,
		/// <summary>
		/// Glassy style
		/// </summary>
		Glassy,
		/// <summary>
		/// KellyShade style
		/// </summary>
		KellyShade,
		/// <summary>
		/// Larson style
		/// </summary>
		Larson,
		/// <summary>
		/// Solid style
		/// </summary>
		Solid,
		/// <summary>
		/// CS8 style
		/// </summary>
		CS8Glow,
		/// <summary>
		/// Indeterminate style
		/// </summary>
		Indeterminate
	}
}
