/*
 * Flags saying whether the crop and pan canvas modes are overridden.
 */
namespace WPFCamtasia.Canvas
{
	public interface ICanvasModeModifier
	{
		bool CropOverridden { get; set; }
		bool PanOverridden { get; set; }
	}
}
