namespace WPFCommonFiles.Interfaces {
	/// <summary>
	/// Defines an interface for managing a preview window object that displays the current selected media.
	/// </summary>
	public interface IPreviewWindowManager {
		/// <summary>
		/// Gets a value indicating whether media is currently being previewed.
		/// </summary>
		bool IsPreviewing { get; }

		/// <summary>
		/// Shows the preview of the media located at the specified path
		/// </summary>
		/// <param name="mediaPath">The path to the media to be previewed.</param>
		/// <param name="previewTitle">The text that appears in the preview window title bar.</param>
		/// <param name="frameRate">The frame rate of the project.</param>
		/// <param name="audioOnly">If the preview is of audio only or not.</param>
		/// <param name="init">Initialize AV capabilities</param>
		void ShowPreviewWindow(string mediaPath, string previewTitle, double frameRate, bool audioOnly = false, bool init = true);

		/// <summary>
		/// Closes the preview window
		/// </summary>
		void ClosePreviewWindow();

		/// <summary>
		/// Minimizes the preview window without closing it.
		/// </summary>
		void MinimizePreview();
	}
}
