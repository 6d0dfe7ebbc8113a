namespace WPFCamtasia.Helpers
{
	/// <summary>
	/// Covers choosing a project file and checking project and template file extensions.
	/// </summary>
	public interface IOpenProjectHelper
	{
		/// <summary>
		/// Prompts the user to select a tscproj file to open, returns the file path of the project to open
		/// </summary>
		string OpenProjectPrompt(string MRUOpenProjectPath);

		/// <summary>
		/// Checks if the filename is .tscproj.zip.  Ignores capitalization.
		/// </summary>
		bool HasValidZippedProjectExtension(string fileName);

		/// <summary>
		/// Checks if the filename ends in .tscproj.  Ignores capitalization.
		/// </summary>
		bool HasValidProjectExtension(string fileName);

		/// <summary>
		/// Checks if the filename is a project template
		/// </summary>
		bool HasValidProjectTemplateExtension(string fileName);

		/// <summary>
		/// Checks if the fileName is a template
		/// </summary>
		bool HasValidTemplateFileExtension(string fileName);
	}
}
