/*
 * Serializes a T into a named file within a directory, reporting the outcome as a bool.
 */
namespace WPFCommonFiles.Interfaces {
	public interface IJsonFileWriter<T> {
		bool SerializeToFile(string targetDirectory, string fileName, T dataObject);
	}
}
