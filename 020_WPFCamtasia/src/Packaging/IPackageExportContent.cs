using WPFCommonFiles.Workers;

namespace WPFCamtasia.Packaging
{
	/// <summary>
	/// One kind of content that can go into a package.
	/// </summary>
	public interface IPackageExportContent
	{
		/// <summary>
		///  Returns the ViewModel that represents this package content.
		/// </summary>
		AvailablePackageContentViewModel AvailablePackageContentViewModel { get; }

		/// <summary>
		/// Returns the title of this kind of content.
		/// </summary>
		string ContentTitle { get; }

		/// <summary>
		/// Allows each content to add itself into the process of packaging while a window is counting progress.
		/// </summary>
		/// <remarks>Example: audio doesn't generate a file, so it has nothing to add.</remarks>
		void AddPackageExportWorkForContent(string destination, IAsynchronousWorker asynchronousWorker);

		/// <summary>
		/// Gets access to the content and preps it so that it calculates itself.
		/// </summary>
		void GeneratePackageContentData();

		/// <summary>
		/// Gives an indication of whether the content should be able to be packaged.
		/// </summary>
		bool IsEnabled { get; }
	}
}
