namespace WPFCommonFiles.DataTypes
{
	/// <summary>
	/// The Exact status that a license can have.
	/// </summary>
	public enum LicenseType
	{
		/// <summary>
		/// Values are explicit, so reordering members leaves the stored numbers unchanged.
		/// </summary>
		Evaluation = 0,
		SingleUser = 1,
		MultiUser = 2,
		Academic = 3
	}
}
