/*
 * Event data naming a library asset folder and when it was last used.
 */
using System;

namespace WPFCommonFiles
{
	public class RemarkableLibraryAssetUsedEventArgs : EventArgs
	{
		public string AssetFolder { get; set; }
		public DateTime LastUsedDate { get; set; }
	}
}
