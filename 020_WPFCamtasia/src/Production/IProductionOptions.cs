namespace WPFCamtasia.Production
{
	/// <summary>
	/// What "type" of production is produced.
	/// </summary>
	/// <remarks>
	/// This is used by multiple other high level parts of the application to determine what
	/// dialog/file type/function to expose to the end user.
	/// </remarks>
	public enum ProductionType { Video, Audio, Image }

	/// <summary>
	/// Options for a production. The type decides which dialog, file type and function are shown to
	/// the user.
	/// </summary>
	public interface IProductionOptions
	{
		ProductionType ProductionType { get; }
	}
}
