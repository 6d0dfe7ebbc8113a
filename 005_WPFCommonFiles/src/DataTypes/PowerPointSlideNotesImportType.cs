namespace WPFCommonFiles.DataTypes
{
	/// <summary>
	/// Whether the notes of PowerPoint slides are imported with the slides; kept in the native
	/// config as PrefPowerPointImportNotesChoice.
	/// </summary>
	public enum PowerPointSlideNotesImportType
	{
		ImportAlways,
		ImportNever
	}
}
