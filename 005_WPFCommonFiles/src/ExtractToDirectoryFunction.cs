namespace WPFCommonFiles {
	/// <summary>
	/// Extracts the archive at the source path into the destination directory.
	/// </summary>
	public delegate void ExtractToDirectoryFunction(string source, string destination);
}
