/*
 * Holds the headline, body text and image settings for a piece of shown content. Headline,
 * DisplayImage, ImageCornersAreRounded and BodyTextAlignment are set through the base SetProperty.
 * BodyText and Image are plain auto-properties that bypass it.
 */
using System.Windows;
using System.Windows.Media;

using WPFCommonViewModel.ViewModel;

using Identity.Product.UI.Interfaces;

namespace Identity.Product.UI.ViewModel
{
	public sealed class ContentViewModel : ViewModelBase, IContent
	{
		private string _headline;
		/// <summary>
		/// With these defaults, a new instance shows its image and centers its body text until a
		/// caller changes them.
		/// </summary>
		private bool _displayImage = true;
		private bool _imageCornersAreRounded;
		private TextAlignment _bodyTextAlignment = TextAlignment.Center;

		public string Headline
		{
			get { return _headline; }
			set { SetProperty(ref _headline, value); }
		}

		public string BodyText { get; set; }

		public ImageSource Image { get; set; }

		public bool DisplayImage
		{
			get { return _displayImage; }
			set { SetProperty(ref _displayImage, value); }
		}

		public bool ImageCornersAreRounded
		{
			get { return _imageCornersAreRounded; }
			set { SetProperty(ref _imageCornersAreRounded, value); }
		}

		public TextAlignment BodyTextAlignment
		{
			get { return _bodyTextAlignment; }
			set { SetProperty(ref _bodyTextAlignment, value); }
		}
	}
}
