/*
 * Builds video options from a width and height; ForWeb sets quality and bitrate, and Build always
 * returns the same object.
 */
namespace WPFCamtasia.Production
{
	public class ProductionOptionsBuilder
	{
		private readonly VideoProductionOptions _videoProductionOptions;

		public ProductionOptionsBuilder(int width, int height)
		{
			_videoProductionOptions = new VideoProductionOptions(width, height);
		}

		public VideoProductionOptions Build()
		{
			return _videoProductionOptions;
		}

		public ProductionOptionsBuilder ForWeb()
		{
			_videoProductionOptions.Quality = GetQualityForResolution();
			_videoProductionOptions.Bitrate = 8000;
			return this;
		}

		/// <summary>
		/// Compares pixel area: 1920x1080 is 2,073,600 pixels, above 921,600, so it gets 38, while
		/// 1280x720 gets 44.
		/// </summary>
		private int GetQualityForResolution()
		{
			// Source Pixel Dimensions <= 1280x720		==>	44
			// Source Pixel Dimensions >  1280x720		==>	38

			if (_videoProductionOptions.Width * _videoProductionOptions.Height <= 1280 * 720)
			{
				return 44;
			}

			return 38;
		}
	}
}
