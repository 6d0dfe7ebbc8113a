/*
 * Production options that always report the image production type.
 */
namespace WPFCamtasia.Production
{
	public class ImageProductionOptions : IProductionOptions
	{
		public ProductionType ProductionType
		{
			get { return ProductionType.Image; }
		}
	}
}
