/*
 * Production options that always report the audio production type.
 */
namespace WPFCamtasia.Production
{
	public class AudioProductionOptions : IProductionOptions
	{
		public ProductionType ProductionType
		{
			get { return ProductionType.Audio; }
		}
	}
}
