/*
 * Prompts for a project to open from a given starting path, and checks file names against four
 * extension kinds.
 */
namespace WPFCommonFiles.Interfaces {
	public interface IOpenProjectHelper {
		string OpenProjectPrompt(string MRUOpenProjectPath);

		bool HasValidZippedProjectExtension(string fileName);

		bool HasValidProjectExtension(string fileName);

		bool HasValidProjectTemplateExtension(string fileName);

		bool HasValidTemplateFileExtension(string fileName);

	}
}
