using System;

namespace WPFSharedFiles
{
	/// <summary>
	/// Fits a size into a bounding size, keeping its aspect ratio.
	/// </summary>
	public static class SizeExtensions
	{
		/// <summary>
		/// The largest size with the source's aspect ratio that fits in the bounds, e.g. 400x200 in
		/// 100x100 gives 100x50.
		/// </summary>
		public static System.Drawing.Size ScaleToFit(this System.Drawing.Size size, System.Drawing.Size bounds)
		{
			var scale = Math.Min((double)bounds.Width / size.Width, (double)bounds.Height / size.Height);
			return new System.Drawing.Size((int)(size.Width * scale), (int)(size.Height * scale));
		}

		/// <summary>
		/// The fitted size, centred in the bounds.
		/// </summary>
		public static System.Windows.Rect ScaleToFit(this System.Windows.Size size, System.Windows.Size bounds)
		{
			var scale = Math.Min(bounds.Width / size.Width, bounds.Height / size.Height);
			var width = size.Width * scale;
			var height = size.Height * scale;
			return new System.Windows.Rect((bounds.Width - width) / 2, (bounds.Height - height) / 2, width, height);
		}
	}
}
