/*
 * Declares thumbnail generation for callouts, effects and transitions. Callout and effect requests
 * return nothing, and their bitmaps arrive later through the matching loaded events. Transition
 * thumbnails are instead returned directly as an awaitable task.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;
using WPFCommonFiles;

namespace WPFCommonFiles.Interfaces
{
	public interface IThumbnailLoaderGate
	{
		void GenerateCalloutBitmap(
			string filePath,
			string type,
			int width,
			int height,
			string requestSource);

		/// <summary>
		/// Same request as the overload above, plus a theme name.
		/// </summary>
		void GenerateCalloutBitmap(
			string filePath,
			string type,
			int width,
			int height,
			string requestSource,
			string theme);

		void GenerateEffectThumbnailBitmapAsync(
					string baseProjectFilePath,
					string effectFilePath,
					int thumbWidth,
					int thumbHeight,
					double requestTime);

		event EventHandler<CalloutThumbnailLoadedEventArgs> CalloutThumbnailLoaded;
		event EventHandler<EffectThumbnailLoadedEventArgs> EffectThumbnailLoaded;

		Task<BitmapSource> GenerateTransitionThumbnailAsync(string transitionName, string leftMediaFileName,
			string rightMediaFileName, int thumbWidth, int thumbHeight, double requestPercentage);
	}
}
