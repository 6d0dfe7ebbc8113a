using System.Text;

namespace SharedManagedTypes.Zip {
	/// <summary>
	/// Handles getting the proper shell encoding similar to how windows 
	/// handles zip file names
	/// </summary>
	public interface IEncodingFinder {
		/// <summary>
		/// This will find the proper encoding for the zip file
		/// </summary>
		Encoding FindProperEncodingOpenZipFile(string zipFile);
	}
}
