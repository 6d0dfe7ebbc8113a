/*
 * Holds the title, message and button text for a branded message, plus a product view model that
 * is created on first read; only the product setter goes through SetProperty.
 */
using WPFCommonViewModel.ViewModel;

namespace Identity.Product.UI.ViewModel
{
	public sealed class BrandedMessageViewModel : ViewModelBase
	{
		private ProductViewModel _product;

		public ProductViewModel ProductVm
		{
			get
			{
				return _product ?? (_product = new ProductViewModel());
			}
			set
			{
				base.SetProperty(ref _product, value, nameof(ProductVm));
			}
		}

		public string Title { get; set; }

		public string Message { get; set; }

		public string ButtonText { get; set; }
	}
}
