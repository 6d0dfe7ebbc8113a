/*
 * Maps one asset name string to another string.
 */
namespace WPFCamtasia.Library
{
	public interface IAssetNameTranslator
	{
		string Translate(string assetName);
	}
}
