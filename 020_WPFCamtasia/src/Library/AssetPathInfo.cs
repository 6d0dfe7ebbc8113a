/*
 * Holds three path strings for an asset; it has no behavior.
 */
namespace WPFCamtasia.Library
{
	public class AssetPathInfo
    {
		public string FullPath { get; set; }
		public string AssetDirectory { get; set; }
		public string ParentDirectory { get; set; }
	}
}
