namespace WPFCommonFiles.DataTypes {
	/// <summary>
	/// Represents valid line end types for arrow lines
	/// </summary>
	public enum LegacyLineEnds {
		/// <summary>
		/// No arrow
		/// </summary>
		None,
		/// <summary>
		/// Arrow on line end
		/// </summary>
		Arrow,
		/// <summary>
		/// Arrow on both line ends
		/// </summary>
		Dot
	}
}
