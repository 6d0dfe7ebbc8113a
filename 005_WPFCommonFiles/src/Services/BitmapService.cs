/*
 * Loads, renders and saves WPF bitmaps. Project thumbnails arrive as base64 PNG text from the
 * editor interop; files and URIs load into BitmapImage; a ControlTemplate renders into a
 * RenderTargetBitmap; and any BitmapSource can be saved as a PNG file. The async loaders run on
 * the thread pool and freeze their results, so images created off the UI thread can be used on it.
 */
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;
using System;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace WPFCommonFiles.Services
{
	public class BitmapService : IBitmapService
	{
		private readonly IEditorInterop _editorInterop;

		public BitmapService(IEditorInterop editorInterop)
		{
			_editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop)); ;
		}

		private BitmapImage ToImage(byte[] array)
		{
			using (var stream = new MemoryStream(array))
			{
				var image = new BitmapImage();
				image.BeginInit();
				// OnLoad decodes the whole stream during EndInit, so the image stays valid after
				// the using block disposes the stream.
				image.CacheOption = BitmapCacheOption.OnLoad;
				image.StreamSource = stream;
				image.EndInit();
				return image;
			}
		}

		private BitmapImage GetProjectThumbnail(string projectFile)
		{
			var thumbnailBase64 = _editorInterop.GetThumbnail_base64encodedPNGForProject(projectFile);
			// A missing or empty thumbnail yields null, and so does text that is not valid base64.
			// The async caller passes that null through unchanged.
			if (string.IsNullOrEmpty(thumbnailBase64)) { return null; }
			byte[] thumbnailBase64buffer;
			try { thumbnailBase64buffer = System.Convert.FromBase64String(thumbnailBase64); }
			catch { return null; }
			return ToImage(thumbnailBase64buffer);
		}

		public Task<BitmapImage> LoadProjectThumbnailAsync(string projectPath)
		{
			return Task.Run(() =>
				{
					var image = GetProjectThumbnail(projectPath);
					// A frozen image can be read from threads other than the worker thread that
					// created it.
					image?.Freeze();
					return image;
				});
		}

		public BitmapImage LoadBitmapFromFile(string filePath)
		{
			using (var stream = File.OpenRead(filePath))
			{
				var image = new BitmapImage();
				image.BeginInit();
				image.CacheOption = BitmapCacheOption.OnLoad;
				image.StreamSource = stream;
				image.EndInit();
				return image;
			}
		}

		public Task<BitmapImage> LoadBitmapFromFileAsync(string filePath)
		{
			return Task.Run(() =>
			{
				var image = LoadBitmapFromFile(filePath);
				image?.Freeze();
				return image;
			});
		}

		public BitmapSource BitmapSourceFromControlTemplate(ControlTemplate controlTemplate, System.Windows.Size size)
		{
			var contentControl = new ContentControl { Template = controlTemplate };
			// Measuring with infinite space gives the template its natural size, which Arrange
			// then applies. The bitmap size comes from the size argument instead, so content
			// outside that area is not captured.
			contentControl.Measure(new System.Windows.Size(double.PositiveInfinity, double.PositiveInfinity));
			contentControl.Arrange(new System.Windows.Rect(0, 0, contentControl.DesiredSize.Width, contentControl.DesiredSize.Height));

			// Create a render bitmap and push the surface to it.
			RenderTargetBitmap renderBitmap = new RenderTargetBitmap(checked((int)size.Width),
			  checked((int)size.Height),
			  96d,
			  96d,
			  PixelFormats.Pbgra32);
			renderBitmap.Render(contentControl);

			return renderBitmap;
		}

		public BitmapImage LoadBitmapFromUri(Uri uriSource)
		{
			var bitmap = new BitmapImage();

			bitmap.BeginInit();
			bitmap.UriSource = uriSource;
			bitmap.EndInit();

			return bitmap;
		}

		/// <summary>
		/// The Uri constructor throws UriFormatException when the string is not a valid absolute
		/// URI.
		/// </summary>
		public BitmapImage LoadBitmapFromUrl(string url) => new BitmapImage(new Uri(url));

		public void SaveBitmapToFile(BitmapSource bitmap, string filePath)
		{
			// The parent folder is created first if it is missing. FileMode.Create then overwrites
			// any existing file at the path.
			Directory.CreateDirectory(Directory.GetParent(filePath).FullName);

			using (var stream = new FileStream(filePath, FileMode.Create))
			{
				var encoder = new PngBitmapEncoder();
				encoder.Frames.Add(BitmapFrame.Create(bitmap));
				encoder.Save(stream);
			}
		}
	}
}
