using System;

namespace WPFCommonFiles.AssetService
{
	/// <summary>
	/// Provides data for <see> AssetThumbnailPrepared</see> events.
	/// </summary>
	public class AssetThumbnailPreparedEventArgs : EventArgs
	{
		/// <summary>
		/// Gets/sets the local path to a thumbnail for an artifact provider.
		/// </summary>
		public Uri ThumbnailUri { get; set; }

		/// <summary>
		/// Gets/sets the local path to the thumbnail for the underlying media in an artifact provider,
		/// such as an image embedded in a starbrd.
		/// </summary>
		public Uri MediaThumbnailUri { get; set; }
	}
}
